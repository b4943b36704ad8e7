/*
 * Fills one shop item's info panel. SetInfo is the entry point: it calls Start to cache child
 * references once, lays out a row of dots from the player's count against the item's maximum
 * level, then shows either a single stat text (when the catalog has no item slots) or per-slot
 * rating bars, and finally the owned or price label. Awake must have run first, because transStats
 * and transRatings are only assigned there. The stat-header dictionary is static, so all instances
 * share it.
 */
using UnityEngine;
using Gameplay;
using System.Collections.Generic;

public class GuiItemInfo : MonoBehaviour
{
	/// <summary>
	/// Horizontal offset added to the centred dot row in UpdateDotsAndLine.
	/// </summary>
	public int XOffset;
	
	tk2dTextMesh labelNo;
	tk2dTextMesh labelExpand;
	Transform transStats;
	Transform transRatings;
	GameObject objOwned;
	tk2dTextMesh labelOwned;
	tk2dSprite imageOwned;
	
	/// <summary>
	/// Built on the first ShowStat call and shared by every instance; maps a stat key to the branch
	/// that formats it.
	/// </summary>
	static Dictionary<string, int> dictStatHeaders = null;
	
	/// <summary>
	/// Captured once in Start; ShowStat restores labelNo to it before applying any offset.
	/// </summary>
	Vector3 labelNoStartPos = Vector3.zero;
	
	void Awake()
	{
		transStats = transform.FindChild("anchorStats");
		transRatings = transform.FindChild("anchorRatings");
	}
	
	void Start()
	{
		// The null check makes Start safe to run twice, so SetInfo can call it before Unity does
		// without redoing the lookups.
		if (labelNo == null)
		{
			objOwned = transform.FindChild("anchorOwned").gameObject;
			labelNo = transform.FindChild("lblNum").GetComponent<tk2dTextMesh>();
			labelExpand = transform.FindChild("lblExpand").GetComponent<tk2dTextMesh>();
			labelOwned = objOwned.transform.FindChild("lblOwned").GetComponent<tk2dTextMesh>();
			imageOwned = transform.FindChild("anchorOwned").FindChild("imgOwned").GetComponent<tk2dSprite>();
			labelNoStartPos = labelNo.transform.localPosition;
		}
	}
	
	public void SetInfo(ShopItem item)
	{
		Start();
		// These visibility defaults are overridden later by ShowStat or ShowRatings.
		transStats.gameObject.SetActive(ValueTable.GetInt(62112) != 0);
		labelNo.gameObject.SetActive(ValueTable.GetInt(62116) != 0);
		labelExpand.gameObject.SetActive(ValueTable.GetInt(62120) != 0);
		
		// The player's counter for this item name drives the dot colours, the rating sprites and
		// the owned badge.
		int have = PlayerController.Instance.GetNamedCounter(item.Name);
		int max = Data.Catalog.GetMaxLevel(item.Name);
		UpdateDotsAndLine(have, max);
		
		// A null slot array selects the single-stat text; otherwise the rating bars are drawn.
		ItemSlot[] stats = Data.Catalog.GetItemSlots(item.Name);
		if (stats == null)
		{
			ShowStat(item.Name, item.Price);
		}
		else
		{
			ShowRatings(stats, have);
		}
		
		ShowOwnedLabel(item, have, max);
	}
	
	void UpdateDotsAndLine(int alreadyHave, int max)
	{
		// The step is the first dot's rendered width, truncated to an int, plus a 3-unit gap; a
		// width of 10.6 gives 13. transRatings needs at least one child.
		int stepWidth = (int)transRatings.GetChild(0).renderer.bounds.size.x + 3;
		
		Vector3 tmp = transRatings.localPosition;
		// This centres the row of visible dots. With max 5 and step 13, x = -(4 * 13 / 2) = -26,
		// plus XOffset. Integer division drops the half for odd products.
		tmp.x = XOffset - (max - 1) * stepWidth / 2;
		transRatings.localPosition = tmp;
		
		// Every child is repositioned. Dots with an index below alreadyHave are white and the rest
		// black. Dots at an index of max or higher are hidden, so a max above childCount just
		// shows all of them.
		for (int i= 0; i< transRatings.childCount; ++i)
		{
			transRatings.GetChild(i).transform.localPosition = Vector3.right * stepWidth * i;
			transRatings.GetChild(i).GetComponent<tk2dSprite>().color = (i < alreadyHave) ? Color.white : Color.black;
			transRatings.GetChild(i).renderer.enabled = (i < max);
		}
	}
	
	void ShowStat(string label, int stat)
	{			
		string prefix = StringTable.Get(3597);
		// A label whose length is shorter than the table offsets makes Substring throw. When
		// either slice matches, the key uses a fixed string table entry instead of the label.
		bool special = label.Substring(ValueTable.GetInt(62148), label.Length - ValueTable.GetInt(62152)).Equals("Lab3")
			|| label.Substring(ValueTable.GetInt(62156), label.Length - ValueTable.GetInt(62160)).Equals("Class_B_");
		string key = prefix + (special ? StringTable.Get(18552) : label);
		
		if (dictStatHeaders == null)
		{
			// The dictionary is filled in a local first, so the static field is only assigned once
			// it is complete.
			Dictionary<string, int> tmp = new Dictionary<string, int>();
			tmp.Add("Size", ValueTable.GetInt(62168));
			tmp.Add("Cost", ValueTable.GetInt(62172));
			tmp.Add("Steel", ValueTable.GetInt(62176));
			tmp.Add("Research", ValueTable.GetInt(62180));
			tmp.Add("Weight", ValueTable.GetInt(62184));
			
			dictStatHeaders = tmp;
		}
		
		int i;
		// A key that is not in the dictionary falls through to the plain localized-text branch.
		bool found = dictStatHeaders.TryGetValue(key, out i);
		// Reset to the stored start position before any offset below, so repeated SetInfo
		// calls do not keep the label moved upward.
		labelNo.transform.localPosition = labelNoStartPos;
		if (found && i == 0)
		{
			// Four format arguments: stat multiplied by TexturePathCount, the raw stat, and two
			// currency names.
			labelNo.text = string.Format(Localizer2.Instance.GetLocalizedString(key),
				ResourcePaths.TexturePathCount * stat,
				stat,
				Data.Catalog.CurrencyNames[ValueTable.GetInt(62208)],
				Data.Catalog.CurrencyNames[ValueTable.GetInt(62216)]);
			// maxChars is set to the text length so the tk2d mesh has room for every character
			// before Commit.
			labelNo.maxChars = labelNo.text.Length;
			labelNo.Commit();
			labelExpand.gameObject.SetActive(ValueTable.GetInt(62220) != 0);
		}
		else if (found && i == ValueTable.GetInt(62188))
		{
			ShopItemDto statObj = null;
			int j = 0;
			// The search stops at the first tier whose Name equals label. The label must match a
			// tier name, or statObj stays null for the code below.
			while (statObj == null && j < Data.Catalog.PriceTiers.Length)
			{
				if (label.Equals(Data.Catalog.PriceTiers[j].Name))
				{
					statObj = Data.Catalog.PriceTiers[j];
				}
				j++;
			}
			labelNo.text = string.Format(Localizer2.Instance.GetLocalizedString(key), statObj.Level.ToString(), Data.Catalog.CurrencyNames[(int)statObj.Currency]);
			labelNo.maxChars = labelNo.text.Length;
			labelNo.Commit();
			
			// A zero price hides the expand label. Otherwise the expand text uses the key plus a
			// suffix, labelNo moves up, and the expand label is placed a fixed distance below it.
			if (statObj.Price == 0)
			{
				labelExpand.gameObject.SetActive(ValueTable.GetInt(62232) != 0);
			}
			else
			{
				labelExpand.text = string.Format(Localizer2.Instance.GetLocalizedString(key + StringTable.Get(18692)), statObj.Price.ToString());
				labelExpand.maxChars = labelExpand.text.Length;
				labelExpand.Commit();
				labelNo.maxChars = labelNo.text.Length;
				labelNo.transform.localPosition += Vector3.up * ValueTable.GetFloat(62236);
				labelExpand.transform.localPosition = labelNo.transform.localPosition + Vector3.down * ValueTable.GetFloat(62240);
			}
		}
		else
		{
			labelNo.text = Localizer2.Instance.GetLocalizedString(key);
			labelNo.maxChars = labelNo.text.Length;
			labelNo.Commit();
			labelExpand.gameObject.SetActive(ValueTable.GetInt(62244) != 0);
		}
		
		transStats.gameObject.SetActive(ValueTable.GetInt(62248) != 0);
	}

	void ShowRatings(ItemSlot[] stats, int amount)
	{
		int c;
		// Only existing child rows are used. Rows past stats.Length are hidden, and stats past the
		// child count are not shown.
		for (c = 0; c < transStats.childCount; ++c) 
		{
			if (c < stats.Length)
			{
				Transform stat = transStats.GetChild(c);
				stat.gameObject.SetActive(true);
				// Rows are 26 units apart downward, so row 2 sits at y = -52.
				stat.localPosition = Vector3.down * 26 * c;
				Localizer2.Instance.ApplyText(stat.FindChild("lblStat").GetComponent<tk2dTextMesh>(), stats[c].NameKey); //stat names are localized with labelId
				
				var layout = stat.FindChild("layout");
				
				for (int d = 0; d < layout.childCount; ++d)
				{
					// Segments within a row are 20 units apart.
					layout.GetChild(d).localPosition = Vector2.right * 20 * d;
					
					var image = layout.GetChild(d).GetComponent<tk2dSprite>();
					int[] levels = stats[c].LevelThresholds;
					string spriteName;
					// A segment gets the first sprite if its index is below the threshold at the
					// owned amount, and the second if it is below a threshold further along.
					// Otherwise it gets the third. Mathf.Min clamps each index against the array
					// length.
					if (levels.Length > ValueTable.GetInt(62272) && d < levels[Mathf.Min(amount, levels.Length - ValueTable.GetInt(62276))])
					{
						spriteName = StringTable.Get(18710);
					}
					else if (levels.Length > ValueTable.GetInt(62280) && d < levels[Mathf.Min(amount + ValueTable.GetInt(62284), levels.Length - ValueTable.GetInt(62288))])
					{
						spriteName = StringTable.Get(18733);
					}
					else
					{
						spriteName = StringTable.Get(18752);
					}
					image.spriteId = image.GetSpriteIdByName(spriteName);
				}
			}
			else
			{
				transStats.GetChild(c).gameObject.SetActive(false);
			}
		}
		
		labelNo.gameObject.SetActive(ValueTable.GetInt(62300) != 0);
		labelExpand.gameObject.SetActive(ValueTable.GetInt(62304) != 0);
	}
	
	void ShowOwnedLabel(ShopItem item, int have, int max)
	{
		// ShowLabelCurrency hides the label for a hidden price, so each item shows it again first.
		labelOwned.gameObject.SetActive(true);
		// Shop 0 shows a price: "Money" always does, other items only when the price is positive
		// and have equals max. Otherwise, category 0 shows parsecs and any other category shows
		// its catalog text.
		if (item.Shop == 0)
		{
			if (item.Name.Equals("Money"))
			{
				ShowLabelCurrency(item.Price, item.Currency, true);
			}
			else
			{
				ShowLabelCurrency(item.Price, item.Currency, item.Price > 0 && have == max);
			}
		}
		else if (item.Category == 0)
		{
			ShowParsecs();
		}
		else
		{
			ShowLabelText(item.Name);			
		}

		objOwned.SetActive(have >= max && have == ValueTable.GetInt(62328));// Ownership
	}

	void ShowLabelCurrency(int price, CoroutineTarget currency, bool isPositive)
	{
		if(isPositive) // Positive currency showing
		{ 
			// N0 formats with the region's digit grouping and no decimals; in en-US, 12500 becomes
			// "12,500".
			labelOwned.text = string.Format(Localizer2.Instance.GetLocalizedString("%s %s"), price.ToString("N0", Localizer2.Instance.Region), Data.Catalog.CurrencyNames[(int)currency]);

			labelOwned.maxChars = labelOwned.text.Length;
			labelOwned.Commit();
			
			labelOwned.transform.localPosition = new Vector3(imageOwned.renderer.bounds.extents.x, 126, 8);
		}
		else
		{
			labelOwned.gameObject.SetActive(false);
		}			
	}

	void ShowLabelText(string label)
	{
		string text = null;
		// TryGetValue leaves text null for an unknown label, which triggers the fallback text.
		Data.Catalog.CategoryTexts.TryGetValue(label, out text);
		
		if (text != null)
		{				
			labelOwned.text = Data.Catalog.CategoryTexts[label];	
		}
		else  // default case
		{				
			labelOwned.text = "Not Found";
		}

		labelOwned.maxChars = labelOwned.text.Length;
		labelOwned.Commit();

		labelOwned.transform.localPosition = new Vector3(imageOwned.renderer.bounds.extents.x, 140, 21);
	}
	void ShowParsecs() // item.Category 0
	{
		// ApplyText sets the text from the key; maxChars is not set here as it is in the other
		// label paths.
		Localizer2.Instance.ApplyText(labelOwned, "Parsecs");
		labelOwned.transform.localPosition = new Vector3(imageOwned.renderer.bounds.extents.x, 171, 21);
	}

}
