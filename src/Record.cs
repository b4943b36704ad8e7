/*
 * Lays out and animates one row of a records list. Setup must run before Update, because it
 * assigns sprite and starButton. Setup places the row by index, fills its localized labels, and
 * picks the star sprite and cost label from the gem count and unlock state. Update enables the
 * star button only while the row is inside the menu borders. It pulses the star while the cost is
 * met but the weapon is still locked.
 */
using UnityEngine;
using Gameplay;

public class Record : MonoBehaviour {
	private tk2dSprite sprite;
	private Button starButton;

	private float pulseTime;
	private float pulseValue;
	private bool hasPlayed = false;

	private int thisRecordIndex = -1;

	#region Unity Methods
	// Update is called once per frame
	void Update () {
		// Resetting the color whenever the button toggles clears any leftover pulse tint.
		if (isInViewport() != starButton.enabled) {
			starButton.enabled = isInViewport ();
			sprite.color = Color.white;
		}

		if (thisRecordIndex==-1)
			return;

		//If star is unlocked and the local star hasn't played yet
		if (PlayerController.Instance.GemCount >= IndexTable.Values[thisRecordIndex]) {

			if (!PlayerController.Instance.UnlockedWeapons [thisRecordIndex]) {
				pulseTime += Time.deltaTime;
				pulseValue = Mathf.PingPong (pulseTime * 6, 1f);
				// At pulseValue 0.5 the color is (0.75, 1, 0.75) and the scale is 1.25.
				// Multiplying pulseTime by 6 makes one full cycle take 1/3 second.
				sprite.color = Color.white + ((new Color (0.5f, 1f, 0.5f, 1.0f)) - Color.white) * pulseValue;
				sprite.scale = Vector3.one * (1f + 0.5f * pulseValue);

			} else if (!hasPlayed) {
				if (!starButton.Selected) {

					// A scale other than 1 means the pulse ran, so the gold swap happens once,
					// after the button is deselected.
					if (sprite.scale.x != 1) {
						hasPlayed = true;
						sprite.color = Color.white;
						sprite.SetSprite ("star_gold");
						sprite.scale = Vector3.one;
					}
				}
			}

		}
	}
	#endregion

	#region Initialization Methods
	public void Setup(int recordId, GUIManager guiManager) {
		tk2dTextMesh name = transform.FindChild("RecordStree<i>Value").GetComponent<tk2dTextMesh>();
		
		starButton = transform.FindChild("StarClickCollider").GetComponent<Button>();
		
		thisRecordIndex = recordId;
		sprite = transform.FindChild("RecordBar").GetComponent<tk2dSprite>();

		// Row 0 sits one spacing below its parent, and row 2 sits three spacings below.
		transform.localPosition = Vector3.down * (thisRecordIndex+1)*(MenuManager.MENU_VERTICAL_SPACING);
		
		starButton.Manager = guiManager;
		starButton.ActionName = "Star" + thisRecordIndex;
		
		Localizer2.Instance.ApplyText(transform.FindChild ("RecordSysName").GetComponent<tk2dTextMesh>(), "RecordSysName" + thisRecordIndex + "RecordSysName");
		name.text = Localizer2.Instance.GetLocalizedString("RecordSysName" + thisRecordIndex + "RecordStree<i>Value");
		name.maxChars = name.text.Length;

		name.Commit();

		tk2dTextMesh value = transform.FindChild("RecordValue").GetComponent<tk2dTextMesh>();
		
		// Index 14 always shows the gold star and hides the cost label.
		if (thisRecordIndex==14 || PlayerController.Instance.UnlockedWeapons[thisRecordIndex]) {
			value.gameObject.SetActive(false);
			sprite.SetSprite ("star_gold");
		} else {
			sprite.SetSprite("star_prova");
			if (PlayerController.Instance.GemCount >= IndexTable.Values[thisRecordIndex])
			{
				value.gameObject.SetActive(true);
				sprite.color = Color.white;
			}
			else {
				starButton.Selected = true;
				// The "00" format pads the cost to two digits, so 7 becomes "07".
				value.text = IndexTable.Values[thisRecordIndex].ToString ("00", Localizer2.Instance.Region);
				value.Commit();
			}
		}
	}
	#endregion

	#region Utility Methods
	bool isInViewport() {
		// The button is live only inside the borders, and only for row 0 or while the row's cost
		// is still unaffordable.
		return !(transform.position.y > MenuManager.TOP_BORDER_WORLD_Y) &&
				!(transform.position.y < MenuManager.BOTTOM_BORDER_WORLD_Y) &&
				( (thisRecordIndex<=0) || ( PlayerController.Instance.GemCount < IndexTable.Values [thisRecordIndex] ) );
	}
	#endregion
}
