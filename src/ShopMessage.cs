/*
 * After the base layout, rewrites the subtitle for four ticker label keys with offer text and
 * plays an effect when an icon is set. The first action acts only in one configured layout: with
 * an offer pending it flags a shop retry when offline, or else clears the offer, logs an event and
 * loads a scene; with no offer it may play a notifier sound.
 */
using UnityEngine;
using System.Collections.Generic;
using Gameplay;

public class ShopMessage : MenuItem {

	private ShopGUIController shopGUIController;
	/// <summary>
	/// Built on first use and shared by all instances.
	/// </summary>
	private static Dictionary<string, int> subtitleCases;
	
	protected override void LayoutItem()
	{
		base.LayoutItem();
		if(SubtitleText.Equals("TickerLabelExtra") || SubtitleText.Equals("TickerLabelPremium")
			|| SubtitleText.Equals("TickerLabelUltimate") || SubtitleText.Equals("TickerLabelBonus"))
		{
			SetPercentTextByString();	
		}
		
		if(!string.IsNullOrEmpty(IconName))
		{
			GetComponent<FXPlayer>().Play();
		}
	}
	
	protected override void OnFirstAction() 
	{
		if((int)Layout == ValueTable.GetInt(3444))
		{
			if(Data.Catalog.HasOffer)
			{
				if(Application.internetReachability == NetworkReachability.NotReachable)
				{
					if(shopGUIController == null)
					{
						// Found by name once, then cached in the field.
						shopGUIController = GameObject.Find("BuyGemsPopupManager").GetComponent<ShopGUIController>();
					}

					shopGUIController.RetryPending = ValueTable.GetInt(3448) != 0;
					
				}
				else
				{
					if(PlayerController.Instance.SoundEnabled)
					{
						PlayerController.Instance.MusicEnabled = ValueTable.GetInt(3452) != 0;
					}
					Data.Catalog.HasOffer = ValueTable.GetInt(3456) != 0;
					Data.Catalog.OfferState = ValueTable.GetInt(3460);
					AnalyticsManager.Instance.LogEvent(StringTable.Get(2651));
					Preferences.Instance.LoadScene(StringTable.Get(2651), ValueTable.GetInt(3464) != 0);
				}
			}
			else if(TitleText.Equals(string.Concat(StringTable.Get(3597), ((PurchaseMessageTypes)ValueTable.GetInt(3468)).ToString(), StringTable.Get(1))))
			{
				AudioPlayer.Notifier.Play(Localizer2.Instance.GetLocalizedString(AssetNames.BackgroundTexture));
			}
		}
	}

	protected override void OnSecondAction()
	{
	}

	private void SetPercentTextByString()
	{
		string key = SubtitleText;
		if(key != null)
		{
			if(subtitleCases == null)
			{
				Dictionary<string, int> cases = new Dictionary<string, int>(ValueTable.GetInt(3472));
				cases.Add("TickerLabelExtra", ValueTable.GetInt(3476));
				cases.Add("TickerLabelPremium", ValueTable.GetInt(3480));
				cases.Add("TickerLabelBonus", ValueTable.GetInt(3484));
				cases.Add("TickerLabelUltimate", ValueTable.GetInt(3488));
				subtitleCases = cases;
			}
			int caseIndex;
			if(subtitleCases.TryGetValue(key, out caseIndex))
			{
				// Indices come from configured values; only 0, 1 and 2 change the text, and any
				// other index keeps the subtitle set by the base layout.
				switch(caseIndex)
				{
				case 0:
					SubtitleMesh.text = string.Format(Localizer2.Instance.GetLocalizedString(SubtitleText),
						Localizer2.Instance.GetLocalizedString(StringTable.Get(5690)));
					break;
				case 1:
					// The offer currency enum indexes CurrencyNames, so it must lie within that
					// array.
					SubtitleMesh.text = string.Format(Localizer2.Instance.GetLocalizedString(SubtitleText),
						string.Format(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397)),
							Data.Catalog.OfferAmount,
							Data.Catalog.CurrencyNames[(int)Data.Catalog.OfferCurrency]));
					break;
				case 2:
					// Case 1's text wrapped once more in the localized TickerLabelPremium
					// template.
					SubtitleMesh.text = string.Format(Localizer2.Instance.GetLocalizedString(SubtitleText),
						string.Format(Localizer2.Instance.GetLocalizedString("TickerLabelPremium"),
							string.Format(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397)),
								Data.Catalog.OfferAmount,
								Data.Catalog.CurrencyNames[(int)Data.Catalog.OfferCurrency])));
					break;
				}
			}
		}
		// The base layout sized the frame for the old text, so the mesh is recommitted and the
		// size, buttons and text positions are computed again.
		SubtitleMesh.maxChars = SubtitleMesh.text.Length;
		SubtitleMesh.Commit();
		ComputeSize();
		ApplyLayout();
		PositionTexts();
	}
}
