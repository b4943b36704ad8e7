/*
 * Drives the in-game heads-up display. Start looks up the panels, gauge pointers, buttons and text
 * meshes once by name, and the public methods then scale panels in or out, refresh their text from
 * PlayerController and LevelManager data, and set button states. Button interactivity is stored
 * inverted: each setter writes the opposite of the requested value into the button's Selected
 * flag. UpdateGaugeRotations shares BlinkState_b and Blinking_b with the MediKitBlink coroutine,
 * which keeps running until a later gauge update clears BlinkState_b. Stat counters are drawn by
 * SetStatText, either stepped or interpolated by coroutines, and every method relies on the fields
 * Start fills.
 */
using UnityEngine;
using System.Collections;
using Gameplay;

public partial class HUDManager : MonoBehaviour 
{

	private GameObject HealthPointer_go;
	private GameObject ShieldPointer_go;
	private Button MedButton_b;
	private GameObject ReloadRing_go;
	private GameObject GunSprite_go;
	private tk2dTextMesh AmmoText_tk2dt;
	private Button AmmoButton_b;
	private tk2dTextMesh ExploControl_tk2dt;
	private Button ExploButton_b;
	private tk2dTextMesh MedKit_tk2dt;
	private GameObject AmmoPanel_go;
	private GameObject MedKitPanel_go;
	private GameObject BaseLife_go;
	private GameObject ExploPanel_go;
	private GameObject ShieldPanel_go;
	private GameObject WeaponPanel_go;
	private FXPlayer RedBlinkFXplayer;
	private FXPlayer GreenBlinkFXplayer;

	private bool BlinkState_b;
	private bool Blinking_b;
	private bool MedKitEnabled_b;

	/// <summary>
	/// Both array lengths come from table values; SetStatText indexes them by the CoroutineTarget
	/// slot, so every slot it is given must fall within these lengths.
	/// </summary>
	private tk2dTextMesh [] ClockNumber = new tk2dTextMesh[ValueTable.GetInt(7964)];
	private tk2dTextMesh [] ClockNumberShadow = new tk2dTextMesh[ValueTable.GetInt(7968)];
	/// <summary>
	/// A single character built from a table code; UpdateAmmoText shows it in place of the clip
	/// count.
	/// </summary>
	private string UnlimitedSymbol_str = ((char)ValueTable.GetInt(7972)).ToString();
	/// <summary>
	/// Start fills this with a localized format string, and SetStatText passes it the formatted
	/// value and a currency name.
	/// </summary>
	private string StatFormat_string = string.Empty;

	public string UnlimitedSymbol {
		get{ return UnlimitedSymbol_str;}
	}

	void Start () 
	{
		AmmoPanel_go = GameObject.Find(StringTable.Get(7610));
		MedKitPanel_go = GameObject.Find(StringTable.Get(7631));
		ExploPanel_go = GameObject.Find(StringTable.Get(7648));
		ShieldPanel_go = GameObject.Find(StringTable.Get(7675));
		WeaponPanel_go = GameObject.Find(StringTable.Get(1179));
		
		// FindChild returns null when no child has the given name, so the chained .gameObject and
		// GetComponent calls throw if the scene hierarchy does not match the table strings.
		BaseLife_go = MedKitPanel_go.transform.FindChild(StringTable.Get(7698)).gameObject;
		HealthPointer_go = BaseLife_go.transform.FindChild(StringTable.Get(7713)).FindChild(StringTable.Get(7728)).gameObject;
		ShieldPointer_go = BaseLife_go.transform.FindChild(StringTable.Get(7713)).FindChild(StringTable.Get(7755)).gameObject;
		MedButton_b = BaseLife_go.transform.FindChild(StringTable.Get(7786)).GetComponent<Button>();
		MedKit_tk2dt = MedKitPanel_go.transform.FindChild(StringTable.Get(7813)).GetComponent<tk2dTextMesh>();
		ReloadRing_go = AmmoPanel_go.transform.FindChild(StringTable.Get(7838)).FindChild(StringTable.Get(7859)).gameObject;
		GunSprite_go = AmmoPanel_go.transform.FindChild(StringTable.Get(7896)).gameObject;
		AmmoButton_b = GunSprite_go.GetComponent<Button>();
		ExploButton_b = ExploPanel_go.transform.FindChild(StringTable.Get(7921)).GetComponent<Button>();
		ExploControl_tk2dt = ExploPanel_go.transform.FindChild(StringTable.Get(7952)).GetComponent<tk2dTextMesh>();
		
		ClockNumber[ValueTable.GetInt(7688)] = WeaponPanel_go.transform.FindChild(StringTable.Get(1198)).GetComponent<tk2dTextMesh>();
		ClockNumber[ValueTable.GetInt(7692)] = WeaponPanel_go.transform.FindChild(StringTable.Get(1213)).GetComponent<tk2dTextMesh>();
		// Each shadow mesh is looked up as a child of an already assigned clock number mesh, so
		// the two assignments above must run first.
		ClockNumberShadow[ValueTable.GetInt(7696)] = ClockNumber[ValueTable.GetInt(7700)].transform.GetChild(ValueTable.GetInt(7704)).GetComponent<tk2dTextMesh>();
		ClockNumberShadow[ValueTable.GetInt(7708)] = ClockNumber[ValueTable.GetInt(7712)].transform.GetChild(ValueTable.GetInt(7716)).GetComponent<tk2dTextMesh>();
		// The blink players sit on the same objects that hold the clock number meshes.
		RedBlinkFXplayer = WeaponPanel_go.transform.FindChild(StringTable.Get(1198)).GetComponent <FXPlayer>();
		GreenBlinkFXplayer = WeaponPanel_go.transform.FindChild(StringTable.Get(1213)).GetComponent <FXPlayer>();
		StatFormat_string = Localizer2.Instance.GetLocalizedString(StringTable.Get(1397));
		AmmoText_tk2dt = GameObject.Find(StringTable.Get(7985)).GetComponent <tk2dTextMesh>();
	}

	public void StartPanelCycle() {
		StartCoroutine(PanelCycle(ValueTable.GetInt(7720) != 0, GameTuning.HudTweenDuration));
	}

	public void StartPanelCycleSlow() {
		StartCoroutine(PanelCycle(ValueTable.GetInt(7724) != 0, GameTuning.HudTweenDuration));
	}

	/// <summary>
	/// Turns the GUI manager flag off and waits one frame, then starts all four panel tweens
	/// together. After the delay it turns the flag back on, but only when showing, so a hide cycle
	/// leaves the flag off.
	/// </summary>
	private IEnumerator PanelCycle(bool showPanels, float delay)
	{
		LevelManager.Instance.GuiManager.SetFlagOff();
		yield return null;
		
		if (showPanels)
		{
			ShowAmmoPanel();
			ShowMediKitPanel();
			ShowExplosionPanel();
			ShowShieldPanel();
		}
		else
		{
			HideAmmoPanel();
			HideMediKitPanel();
			HideExplosionPanel();
			HideShieldPanel();
		}
		
		yield return new WaitForSeconds(delay);
		
		if (showPanels)
		{
			LevelManager.Instance.GuiManager.SetFlagOn();
		}
	}

	public void ShowShieldPanel() {
		ShowShieldPanel(ValueTable.GetInt(7728) != 0);
	}

	/// <summary>
	/// Shows a panel by setting its button state and then tweening its scale to one over
	/// HudTweenDuration. The matching Hide method tweens the scale to zero, and the other panels
	/// follow the same pattern.
	/// </summary>
	public void ShowShieldPanel(bool interactable) {
		SetShieldButtonInteractable(interactable);
		StartCoroutine(Tweener.ScaleTo(ShieldPanel_go, Vector3.one, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7732), ValueTable.GetFloat(7736), ValueTable.GetInt(7740) != 0));
	}

	public void HideShieldPanel() {
		SetShieldButtonInteractable(ValueTable.GetInt(7744) != 0);
		StartCoroutine(Tweener.ScaleTo(ShieldPanel_go, Vector3.zero, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7748), ValueTable.GetFloat(7752), ValueTable.GetInt(7756) != 0));
	}

	public void SetShieldButtonInteractable(bool interactable) {
		ShieldPanel_go.GetComponent<Button>().Selected = !interactable;
	}

	public void ShowMediKitPanel() {
		ShowMediKitPanel(ValueTable.GetInt(7760) != 0);
	}

	public void ShowMediKitPanel(bool interactable) {
		SetMediKitInteractable(interactable);
		UpdateGaugeRotations();
		UpdateMediKitText();
		StartCoroutine(Tweener.ScaleTo(MedKitPanel_go, Vector3.one, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7764), ValueTable.GetFloat(7768), ValueTable.GetInt(7772) != 0));
	}

	public void SetMediKitInteractable(bool interactable) {
		// Remembers the requested state so UpdateGaugeRotations knows whether to derive the button
		// state from health or take it from the table.
		MedKitEnabled_b = interactable;
		MedButton_b.Selected = !interactable;
	}

	public void HideMediKitPanel() {
		SetMediKitInteractable(ValueTable.GetInt(7776) != 0);
		StartCoroutine(Tweener.ScaleTo(MedKitPanel_go, Vector3.zero, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7780), ValueTable.GetFloat(7784), ValueTable.GetInt(7788) != 0));
	}

	public void UpdateGaugeRotations() {
		// The pointer angle is a table angle S times the health fraction, about the negative z
		// axis. For example, 50 of 100 health gives z = -0.5·S. Mathf.Max keeps the divisor at
		// least a table minimum, so a zero MaxHealth does not divide by zero.
		HealthPointer_go.transform.rotation = Quaternion.Euler(Vector3.back * ValueTable.GetFloat(7792) * (LevelManager.Instance.PlayerHealth.CurrentHealth / Mathf.Max(LevelManager.Instance.PlayerHealth.MaxHealth, ValueTable.GetFloat(7796))));
		// The shield pointer uses the same scaling but subtracts a table offset O before negating,
		// giving z = O - S·fraction. An empty shield therefore rests at angle O rather than at
		// zero.
		ShieldPointer_go.transform.rotation = Quaternion.Euler(Vector3.back * (ValueTable.GetFloat(7800) * (LevelManager.Instance.PlayerHealth.CurrentShield / Mathf.Max(LevelManager.Instance.PlayerHealth.InitShieldPoints, ValueTable.GetFloat(7804))) - ValueTable.GetFloat(7808)));
		
		bool medKitInteractable;
		// While the medkit panel is interactive, the button's state is derived from whether health
		// is below maximum. Otherwise a table value sets it directly.
		if (MedKitEnabled_b)
		{
			// Turns "health below max" into 1 or 0 and compares it with a table integer. The
			// button is interactable exactly when the two match.
			medKitInteractable = (LevelManager.Instance.PlayerHealth.CurrentHealth < LevelManager.Instance.PlayerHealth.MaxHealth ? 1 : 0) == ValueTable.GetInt(7812);
		}
		else
		{
			medKitInteractable = ValueTable.GetInt(7816) != 0;
		}
		MedButton_b.Selected = !medKitInteractable;
		
		// BlinkState_b keeps MediKitBlink going; Blinking_b, set while a loop still runs, guards
		// against starting a second one. BlinkState_b is set before StartCoroutine because the
		// coroutine's loop reads it immediately.
		if (!BlinkState_b)
		{
			// Blinking starts at or below MaxHealth times one table factor and stops only above
			// MaxHealth times another. When the factors differ, health between them leaves the
			// current state unchanged.
			if (LevelManager.Instance.PlayerHealth.CurrentHealth <= LevelManager.Instance.PlayerHealth.MaxHealth * ValueTable.GetFloat(7820))
			{
				BlinkState_b = ValueTable.GetInt(7824) != 0;
				if (!Blinking_b)
				{
					StartCoroutine(MediKitBlink());
				}
			}
		}
		else
		{
			if (LevelManager.Instance.PlayerHealth.CurrentHealth > LevelManager.Instance.PlayerHealth.MaxHealth * ValueTable.GetFloat(7828))
			{
				BlinkState_b = ValueTable.GetInt(7832) != 0;
			}
		}
	}

	public void UpdateMediKitText() {
		// With no medkits left, the text shows the price and currency name of a catalog item
		// looked up by name, in white; otherwise it shows the count in green. Commit applies the
		// text and colour changes to the mesh.
		if (PlayerController.Instance.MediKitCounter == 0)
		{
			ShopItem item = Data.Catalog.GetItemByName(StringTable.Get(8008));
			MedKit_tk2dt.text = string.Format(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397)), item.Price.ToString(), Data.Catalog.CurrencyNames[(int)item.Currency]);
			MedKit_tk2dt.color = Color.white;
		}
		else
		{
			MedKit_tk2dt.text = PlayerController.Instance.MediKitCounter.ToString();
			MedKit_tk2dt.color = Color.green;
		}
		MedKit_tk2dt.Commit();
	}

	/// <summary>
	/// Alternates two sprite colours with a wait after each. Selected is read at each half-cycle,
	/// so the colours follow interactivity changes made while blinking. The loop condition is
	/// checked only after both halves, so the blink ends up to one full cycle after BlinkState_b is
	/// cleared. If the state is set again before then, the same loop simply continues.
	/// </summary>
	private IEnumerator MediKitBlink() {
		Blinking_b = true;
		while (BlinkState_b)
		{
			tk2dSprite sprite = MedButton_b.GetComponent<tk2dSprite>();
			if (!MedButton_b.Selected)
			{
				sprite.color = Color.red / ValueTable.GetFloat(75698) + Color.black / ValueTable.GetFloat(75702);
			}
			else
			{
				sprite.color = Color.red;
			}
			yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(75706), ValueTable.GetInt(75710) != 0));
			
			sprite = MedButton_b.GetComponent<tk2dSprite>();
			if (!MedButton_b.Selected)
			{
				sprite.color = Color.grey;
			}
			else
			{
				sprite.color = Color.white;
			}
			yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(75718), ValueTable.GetInt(75722) != 0));
		}
		Blinking_b = false;
	}

	public void ShowExplosionPanel() {
		ShowExplosionPanel(ValueTable.GetInt(7836) != 0);
	}

	public void ShowExplosionPanel(bool interactable) {
		UpdateExplosionText();
		SetExplosionButtonInteractable(interactable);
		StartCoroutine(Tweener.ScaleTo(ExploPanel_go, Vector3.one, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7840), ValueTable.GetFloat(7844), ValueTable.GetInt(7848) != 0));
	}

	public void HideExplosionPanel() {
		SetExplosionButtonInteractable(ValueTable.GetInt(7852) != 0);
		StartCoroutine(Tweener.ScaleTo(ExploPanel_go, Vector3.zero, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7856), ValueTable.GetFloat(7860), ValueTable.GetInt(7864) != 0));
	}

	public void UpdateExplosionText() {
		if (PlayerController.Instance.ExplosionCounter == 0)
		{
			ShopItem item = Data.Catalog.GetItemByName(StringTable.Get(8025));
			ExploControl_tk2dt.text = string.Format(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397)), item.Price.ToString(), Data.Catalog.CurrencyNames[(int)item.Currency]);
			ExploControl_tk2dt.color = Color.white;
		}
		else
		{
			ExploControl_tk2dt.text = PlayerController.Instance.ExplosionCounter.ToString();
			// A nonzero count is drawn in the palette highlight colour rather than green.
			ExploControl_tk2dt.color = ColorPalette.Highlight;
		}
		ExploControl_tk2dt.Commit();
	}

	public void SyncExplosionPanelState() {
		// Compares the panel's x scale with a table value using exact float equality, so a panel
		// partway through a tween does not match. The resulting 1 or 0 is then compared with a
		// table integer.
		SetExplosionButtonInteractable((ExploPanel_go.transform.localScale.x == ValueTable.GetFloat(7868) ? 1 : 0) == ValueTable.GetInt(7872));
	}

	public void SetExplosionButtonInteractable(bool interactable) {
		ExploButton_b.Selected = !interactable;
	}

	public void UpdateReloadFeedback() {
		SetExplosionButtonInteractable(ValueTable.GetInt(7876) != 0);
		// GetComponentInChildren also checks the button object itself and returns the first
		// ReloadFeedback it finds.
		ExploButton_b.transform.GetComponentInChildren<ReloadFeedback>().enabled = ValueTable.GetInt(7880) != 0;
	}

	public void ShowAmmoPanel() {
		ShowAmmoPanel(ValueTable.GetInt(7884) != 0);
	}

	public void ShowAmmoPanel(bool interactable) {
		SetAmmoButtonInteractable(interactable);
		UpdateAmmoText();
		StartCoroutine(Tweener.ScaleTo(AmmoPanel_go, Vector3.one, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7888), ValueTable.GetFloat(7892), ValueTable.GetInt(7896) != 0));
	}

	public void SetAmmoButtonInteractable(bool interactable) {
		AmmoButton_b.Selected = !interactable;
	}

	public void HideAmmoPanel() {
		SetAmmoButtonInteractable(ValueTable.GetInt(7900) != 0);
		StartCoroutine(Tweener.ScaleTo(AmmoPanel_go, Vector3.zero, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7904), ValueTable.GetFloat(7908), ValueTable.GetInt(7912) != 0));
	}

	public void RotateReloadRing(float progress) {
		// The ring angle is linear in progress; for example, progress 0.5 gives half of the table
		// angle about the z axis.
		ReloadRing_go.transform.rotation = Quaternion.Euler(Vector3.forward * ValueTable.GetFloat(7916) * progress);
	}

	public void UpdateAmmoText() {
		// The current weapon's enum value indexes the clip array directly.
		int clips = PlayerController.Instance.CurrentAmmoClips[(int)LevelManager.Instance.Weapons.CurrentWeapon];
		
		// Counts below a table threshold show the unlimited symbol. The colour uses a separate
		// test, so only an exact zero turns red.
		if (clips < ValueTable.GetInt(7920))
		{
			AmmoText_tk2dt.text = UnlimitedSymbol;
		}
		else
		{
			AmmoText_tk2dt.text = clips.ToString();
		}
		
		if (clips == 0)
		{
			AmmoText_tk2dt.color = Color.red;
		}
		else
		{
			AmmoText_tk2dt.color = ColorPalette.Highlight;
		}
		AmmoText_tk2dt.Commit();
	}

	/// <summary>
	/// Weapon types without a case leave the sprite unchanged.
	/// </summary>
	public void SetWeaponIcon(Constants.WeaponTypes weapon) {
		tk2dSprite sprite = GunSprite_go.GetComponent<tk2dSprite>();
		
		switch (weapon)
		{
		case Constants.WeaponTypes.Pistol:
			sprite.spriteId = sprite.GetSpriteIdByName(StringTable.Get(8040));
			break;
		case Constants.WeaponTypes.ShotGun:
			sprite.spriteId = sprite.GetSpriteIdByName(StringTable.Get(8077));
			break;
		case Constants.WeaponTypes.MachineGun:
			sprite.spriteId = sprite.GetSpriteIdByName(StringTable.Get(8106));
			break;
		case Constants.WeaponTypes.FlameThrower:
			sprite.spriteId = sprite.GetSpriteIdByName(StringTable.Get(8135));
			break;
		case Constants.WeaponTypes.GoldenGun:
			sprite.spriteId = sprite.GetSpriteIdByName(StringTable.Get(8164));
			break;
		}
	}

	public void ShowWeaponPanel() {
		SetStatText();
		StartCoroutine(Tweener.ScaleTo(WeaponPanel_go, Vector3.one, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7924), ValueTable.GetFloat(7928), ValueTable.GetInt(7932) != 0));
	}

	public void HideWeaponPanel() {
		StartCoroutine(Tweener.ScaleTo(WeaponPanel_go, Vector3.zero, GameTuning.HudTweenDuration, (EaseType)ValueTable.GetInt(7936), ValueTable.GetFloat(7940), ValueTable.GetInt(7944) != 0));
	}

	public void SetStatText() {
		// Start, bound and step all come from the table. Each index is cast to CoroutineTarget and
		// also used to index InventoryCounts, the clock arrays and CurrencyNames.
		for (int i = ValueTable.GetInt(7948); i < ValueTable.GetInt(7956); i += ValueTable.GetInt(7952))
		{
			SetStatText(PlayerController.Instance.InventoryCounts[i], (CoroutineTarget)i);
		}
	}

	public void SetStatText(int value, CoroutineTarget slot) 
	{
		// The value is formatted with a table format string in the localizer's region culture. The
		// shadow mesh then receives the same text, so both stay in step.
		ClockNumber[(int)slot].text = string.Format(StatFormat_string, value.ToString(StringTable.Get(1422), Localizer2.Instance.Region), Data.Catalog.CurrencyNames[(int)slot]);
		ClockNumber[(int)slot].Commit();
		
		ClockNumberShadow[(int)slot].text = ClockNumber[(int)slot].text;
		ClockNumberShadow[(int)slot].Commit();
	}

	public void AnimateStatValue(CoroutineTarget slot, int fromValue, int toValue, float duration) {
		AnimateStatValueWithSpeed(slot, fromValue, toValue, ValueTable.GetFloat(7960), duration);
	}

	public void AnimateStatValueWithSpeed(CoroutineTarget slot, int fromValue, int toValue, float interval, float duration) {
		// Chooses by estimated cost: stepping takes about one interval per unit of difference. For
		// example, going from 10 to 60 with a 0.05 interval costs 2.5 seconds. With a duration of
		// 1 this interpolates; with a duration of 3 it counts.
		if (Mathf.Abs(toValue - fromValue) * interval > duration)
		{
			StartCoroutine(StatLerp(slot, fromValue, toValue, duration));
		}
		else
		{
			StartCoroutine(StatCount(slot, fromValue, toValue, interval));
		}
	}

	private IEnumerator StatCount(CoroutineTarget slot, int fromValue, int toValue, float interval)
	{
		// The loop ends only when fromValue lands exactly on toValue, so the table step must
		// divide the difference evenly. The green player is started and stopped within the same
		// frame.
		while (fromValue != toValue)
		{
			GreenBlinkFXplayer.Play();
			fromValue = fromValue + ((fromValue < toValue) ? ValueTable.GetInt(75750) : -ValueTable.GetInt(75750));
			SetStatText(fromValue, slot);
			GreenBlinkFXplayer.Stop();
			yield return new WaitForSeconds(interval);
		}
	}

	private IEnumerator StatLerp(CoroutineTarget slot, int fromValue, int toValue, float duration)
	{
		// Shows fromValue when the duration exceeds a table threshold and toValue otherwise, then
		// exits at once if the duration equals another table value.
		SetStatText(duration > ValueTable.GetFloat(75778) ? fromValue : toValue, slot);
		
		if (duration == ValueTable.GetFloat(75782))
		{
			yield break;
		}
		
		RedBlinkFXplayer.Stop();
		float elapsed = ValueTable.GetFloat(75786);
		
		do
		{
			// Clamping elapsed to duration makes the last pass use a ratio of exactly 1. The int
			// cast truncates, so going from 0 to 100 over 2 seconds shows 25 at 0.5 seconds.
			elapsed = Mathf.Min(elapsed + Time.deltaTime, duration);
			SetStatText((int)(fromValue + (toValue - fromValue) * (elapsed / duration)), slot);
			yield return null;
		}
		while (elapsed < duration);
		
		// Writes the exact target after the loop, so truncation cannot leave the final number
		// short.
		SetStatText(toValue, slot);
		RedBlinkFXplayer.Play(ValueTable.GetFloat(75794));
	}
}
