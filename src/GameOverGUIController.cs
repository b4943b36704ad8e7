using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

public class GameOverGUIController : AnimatedTextBase 
{
	private tk2dTextMesh gameOverText;
	private tk2dTextMesh scoreText;
	private tk2dTextMesh bestScore;
	private GameObject gameOverPanel;
	private tk2dTextMesh titleBestScore;

	//navigation buttons
	private Transform buttonHome, buttonBack, buttonNext, buttonShare;

	//Badges
	private tk2dTextMesh[] badges;
	//the rainbow2
	private Transform rainbow2;
	private GameObject hiFiveButtonPanel;
	//the stats of the round just played
	private RoundStats roundStats = null;
	//if the stage was reported - show the badges otherwise dont
	private bool showBadges = false;

	//static lookup of the strings
	static Dictionary<string,int> _Actions;
	private string scoreFormat = string.Empty;

	// Use this for initialization
	void Awake () 
	{
		//get a reference to the elements in the ui we need.
		gameOverPanel = transform.FindChild(StringTable.Get(1130)).gameObject;
		
		//get our hifive panel
		hiFiveButtonPanel = transform.FindChild(StringTable.Get(1145)).gameObject;
	}

	private void Start()
	{
		gameOverText = gameOverPanel.transform.FindChild(StringTable.Get(1172)).GetComponent<tk2dTextMesh>();
		scoreText = transform.FindChild(StringTable.Get(1179)).FindChild(StringTable.Get(1198)).GetComponent<tk2dTextMesh>();
		bestScore = scoreText.transform.parent.FindChild(StringTable.Get(1213)).GetComponent<tk2dTextMesh>();
		titleBestScore = gameOverPanel.transform.FindChild(StringTable.Get(1232)).GetComponent<tk2dTextMesh>();
		badges = titleBestScore.transform.GetChild(ValueTable.GetInt(1124)).GetComponentsInChildren<tk2dTextMesh>();
		rainbow2 = titleBestScore.transform.GetChild(ValueTable.GetInt(1128)).GetComponentInChildren<tk2dSprite>().transform;

		buttonHome = gameOverPanel.transform.FindChild(StringTable.Get(1243)).FindChild(StringTable.Get(1258));
		buttonBack = buttonHome.transform.parent.FindChild(StringTable.Get(1271));
		buttonNext = buttonHome.transform.parent.FindChild(StringTable.Get(1284));
		buttonShare = buttonHome.transform.parent.FindChild(StringTable.Get(1297));
	}

	// Update is called once per frame
	void Update () 
	{
		rainbow2.Rotate(Vector3.forward * ValueTable.GetFloat(1132) * Time.deltaTime);
	}
	
	public override void ShowEffect()
	{
		base.ShowEffect();

		//if our hs is null, do nothing.
		if(PlayerController.Instance.roundStats == null)
		{
			// Nothing is tracked or animated on this path; the texts and scales keep whatever the
			// previous run left.
			return;
		}

		//track the game over.
		AnalyticsManager.Instance.LogEvent(Application.loadedLevelName, StringTable.Get(1304), PlayerController.Instance.Score.ToString());

		//update items for the current hs
		updateItems();
		
		//report the reached stage.
		showBadges = false;
		if(roundStats.Stage > PlayerController.Instance.RandomSeed)
		{
			// The stage is only reported when it passes PlayerController.Instance.RandomSeed, and
			// only then can the badge sequence run.
			AudioPlayer.Notifier.NotifyStage(roundStats.Stage);
			showBadges = ValueTable.GetInt(1136) != 0;
		}

		// updateItems must run first: it zeroes the scales and reads roundStats, which the coroutine
		// uses without a null check.
		StartCoroutine(PlayTransition());
	}
	
	public override void Action(string name)
	{
		if(name != null)
		{
			// The lookup is static and built on the first Action call, so all instances share it
			// and it is never rebuilt.
			if(_Actions == null) _Actions = new Dictionary<string, int>(ValueTable.GetInt(1140)){
				{StringTable.Get(1315),	ValueTable.GetInt(1144)},
				{StringTable.Get(1332),	ValueTable.GetInt(1148)},
				{StringTable.Get(1361),	ValueTable.GetInt(1152)}
			};
			int _action;
			// Unknown names and null are ignored; a mapped value outside 0 to 2 falls through the
			// switch and does nothing.
			if(_Actions.TryGetValue(name, out _action))
			{
				switch (_action) 
				{
					case 0://close the page
						// The page is popped before the event is logged and the preference is
						// written, so both still run after the page leaves the stack.
						PageNavigator.Instance.Pop();
						Data.Catalog.LogEvent(GameConfig.ApiBasePath + ((Constants.FlurryAdSpaces)ValueTable.GetInt(1156)).ToString());
						Preferences.Instance.LoadScene(StringTable.Get(352), ValueTable.GetInt(1160) != 0);
						break;
					case 1://retry the same level
						AudioPlayer.Notifier.LoadLevel();
						break;
					case 2://start to the next level
						AudioPlayer.Notifier.LoadNextLevel();
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// Updates the items.
	/// </summary>
	private void updateItems()
	{
		//just double check that shit
		if(gameOverText == null)
		{
			// ShowEffect can run before Unity has called Start on this component, so the lookups
			// are done here on demand; Start must stay safe to call twice.
			Start();
		}
		
		//set them small at the beginning
		hiFiveButtonPanel.transform.localScale = Vector3.zero;
		// Everything that later pops in with ScaleTo starts at zero scale so that it stays hidden
		// until its step of the sequence.
		titleBestScore.transform.localScale = Vector3.zero;
		gameOverText.transform.localScale = Vector3.zero;

		// The button group is reset to the origin because the sequence moves it down each time,
		// and that offset would build up over repeated shows.
		buttonHome.transform.parent.localPosition = Vector3.zero;
		
		buttonHome.localPosition = Vector3.left * ValueTable.GetFloat(1164);
		buttonBack.localPosition = Vector3.right * ValueTable.GetFloat(1168);
		// The lower buttons are placed relative to the upper ones, so changing the upper offsets
		// also moves the lower pair.
		buttonNext.localPosition = buttonHome.localPosition + (Vector3.down * ValueTable.GetFloat(1172));
		buttonShare.localPosition = buttonBack.localPosition + (Vector3.down * ValueTable.GetFloat(1176));
		
		//get a reference to the round's stats in the storage.
		roundStats = PlayerController.Instance.roundStats;
		
		//reset the storage
		PlayerController.Instance.roundStats = null;
		
		//update the title with the score
		gameOverText.text = Localizer2.Instance.GetLocalizedString(StringTable.Get(1172)) + StringTable.Get(1394) + PlayerController.Instance.Score;
		gameOverText.Commit();

		//build the format of the score texts
		if(Localizer2.Instance.GetLocalizedString(StringTable.Get(1397))[ValueTable.GetInt(1180)] == ValueTable.GetInt(1184))
		{
			scoreFormat = StringTable.Get(1422) + Data.Catalog.CurrencyNames[ValueTable.GetInt(1188)];
		}
		else
		{
			scoreFormat = Data.Catalog.CurrencyNames[ValueTable.GetInt(1192)] + StringTable.Get(1435);
		}
		
		//update the score
		scoreText.text = FormatValue(PlayerController.Instance.InventoryCounts[ValueTable.GetInt(1196)] - roundStats.PenaltyScore, scoreFormat);
		scoreText.Commit();

		//set the best score text
		int best = PlayerController.Instance.InventoryCounts[ValueTable.GetInt(1200)];
		string bestFormat;
		// The best-score format is the reverse of scoreFormat: if scoreFormat begins with the currency
		// name, the name goes after the value here, and if not, before it.
		if(scoreFormat.Substring(ValueTable.GetInt(1204), ValueTable.GetInt(1208)).Equals(Data.Catalog.CurrencyNames[ValueTable.GetInt(1212)]))
		{
			bestFormat = Data.Catalog.CurrencyNames[ValueTable.GetInt(1216)] + StringTable.Get(1435);
		}
		else
		{
			bestFormat = StringTable.Get(1422) + Data.Catalog.CurrencyNames[ValueTable.GetInt(1220)];
		}
		bestScore.text = FormatValue(best, bestFormat);
		bestScore.Commit();

		//update the title with the reached stage
		titleBestScore.text = FormatValue(roundStats.Stage, StringTable.Get(1448));
		titleBestScore.Commit();
		
		//update all textes that are available
		for( int i = ValueTable.GetInt(1224); i < badges.Length; i += ValueTable.GetInt(1228))
		{
			Localizer2.Instance.ApplyText(badges[i], StringTable.Get(1459));
			badges[i].transform.localScale = Vector3.zero;
		}
		//set the localscale of the rainbow
		rainbow2.GetComponent<tk2dSprite>().scale = Vector3.zero;

		//text on the home button
		tk2dTextMesh next = buttonHome.GetComponentInChildren<tk2dTextMesh>();
		next.text = StringTable.Get(1500);
		next.Commit();
		
		//text on the back button
		next = buttonBack.GetComponentInChildren<tk2dTextMesh>();
		next.text = StringTable.Get(1500);
		next.Commit();
		
		//text on the next button
		next = buttonNext.GetComponentInChildren<tk2dTextMesh>();
		next.text = StringTable.Get(1500);
		next.Commit();
		
		//text on the share button
		next = buttonShare.GetComponentInChildren<tk2dTextMesh>();
		next.text = StringTable.Get(1500);
		next.Commit();
	}

	private IEnumerator PlayTransition()
	{
		//intro, small pop up
		StartCoroutine(Tweener.ScaleTo(gameOverText.gameObject, Vector3.one, ValueTable.GetFloat(72198), (EaseType)ValueTable.GetInt(72202), ValueTable.GetFloat(72206), ValueTable.GetInt(72210) != 0));
		// Each yield here waits for its tween to finish, while calls that are not yielded run
		// alongside the next step.
		yield return StartCoroutine(Tweener.ScaleTo(hiFiveButtonPanel, Vector3.one * ValueTable.GetFloat(72214), ValueTable.GetFloat(72218), (EaseType)ValueTable.GetInt(72222), ValueTable.GetFloat(72226), ValueTable.GetInt(72230) != 0));

		// The panel is first scaled past or short of full size and then settled at Vector3.one,
		// which gives the pop effect.
		yield return StartCoroutine(Tweener.ScaleTo(hiFiveButtonPanel, Vector3.one, ValueTable.GetFloat(72238), (EaseType)ValueTable.GetInt(72242), ValueTable.GetFloat(72246), ValueTable.GetInt(72250) != 0));

		//show the score and set the buttons to the side
		StartCoroutine(Tweener.ScaleTo(scoreText.transform.parent.gameObject, Vector3.one, ValueTable.GetFloat(72258), (EaseType)ValueTable.GetInt(72262), ValueTable.GetFloat(72266), ValueTable.GetInt(72270) != 0));
		StartCoroutine(Tweener.MoveTo(buttonHome.gameObject, ValueTable.GetInt(72274) != 0, Vector3.left * ValueTable.GetFloat(72278), ValueTable.GetFloat(72282), (EaseType)ValueTable.GetInt(72286), ValueTable.GetFloat(72290), ValueTable.GetInt(72294) != 0));
		StartCoroutine(Tweener.MoveTo(buttonBack.gameObject, ValueTable.GetInt(72298) != 0, Vector3.right * ValueTable.GetFloat(72302), ValueTable.GetFloat(72306), (EaseType)ValueTable.GetInt(72310), ValueTable.GetFloat(72314), ValueTable.GetInt(72318) != 0));
		// The wait lets the side moves finish before the lower buttons start to move.
		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72322), ValueTable.GetInt(72326) != 0));

		//set the lower buttons to the side with delay now
		StartCoroutine(Tweener.MoveTo(buttonNext.gameObject, ValueTable.GetInt(72334) != 0, Vector3.left * ValueTable.GetFloat(72338) + Vector3.down * ValueTable.GetFloat(72342), ValueTable.GetFloat(72346), (EaseType)ValueTable.GetInt(72350), ValueTable.GetFloat(72354), ValueTable.GetInt(72358) != 0));
		StartCoroutine(Tweener.MoveTo(buttonShare.gameObject, ValueTable.GetInt(72362) != 0, Vector3.right * ValueTable.GetFloat(72366) + Vector3.down * ValueTable.GetFloat(72370), ValueTable.GetFloat(72374), (EaseType)ValueTable.GetInt(72378), ValueTable.GetFloat(72382), ValueTable.GetInt(72386) != 0));
		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72390), ValueTable.GetInt(72394) != 0));

		//now update the texts on the sideways buttons
		if(roundStats.pageWeights[ValueTable.GetInt(72402)] > (uint)ValueTable.GetInt(72406)
			|| roundStats.pageWeights[ValueTable.GetInt(72410)] > (uint)ValueTable.GetInt(72414)
			|| roundStats.pageWeights[ValueTable.GetInt(72418)] > (uint)ValueTable.GetInt(72422)
			|| roundStats.pageWeights[ValueTable.GetInt(72426)] > (uint)ValueTable.GetInt(72430))
		{
			// The uint weight is cast to int, so a value above int.MaxValue would turn negative.
			StartTween(buttonHome.GetComponentInChildren<tk2dTextMesh>(), StringTable.Get(1500), ValueTable.GetFloat(72434), (int)roundStats.pageWeights[ValueTable.GetInt(72438)], ValueTable.GetFloat(72442), ValueTable.GetInt(72446) != 0);
			StartTween(buttonBack.GetComponentInChildren<tk2dTextMesh>(), StringTable.Get(1500), ValueTable.GetFloat(72450), (int)roundStats.pageWeights[ValueTable.GetInt(72454)], ValueTable.GetFloat(72458), ValueTable.GetInt(72462) != 0);
			StartTween(buttonNext.GetComponentInChildren<tk2dTextMesh>(), StringTable.Get(1500), ValueTable.GetFloat(72466), (int)roundStats.pageWeights[ValueTable.GetInt(72470)], ValueTable.GetFloat(72474), ValueTable.GetInt(72478) != 0);
			StartTween(buttonShare.GetComponentInChildren<tk2dTextMesh>(), StringTable.Get(1500), ValueTable.GetFloat(72482), (int)roundStats.pageWeights[ValueTable.GetInt(72486)], ValueTable.GetFloat(72490), ValueTable.GetInt(72494) != 0);
			yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72498), ValueTable.GetInt(72502) != 0));
		}

		//move the buttons down and show the best score
		StartCoroutine(Tweener.MoveTo(buttonHome.parent.gameObject, ValueTable.GetInt(72510) != 0, Vector3.down * ValueTable.GetFloat(72514), ValueTable.GetFloat(72518), (EaseType)ValueTable.GetInt(72522), ValueTable.GetFloat(72526), ValueTable.GetInt(72530) != 0));
		StartCoroutine(Tweener.ScaleTo(titleBestScore.gameObject, Vector3.one, ValueTable.GetFloat(72534), (EaseType)ValueTable.GetInt(72538), ValueTable.GetFloat(72542), ValueTable.GetInt(72546) != 0));
		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72550), ValueTable.GetInt(72554) != 0));

		//do the highscore badges
		if(showBadges)
		{
			// This is not yielded: the badge animation runs alongside the rest of the sequence.
			StartCoroutine(transitionHighscoreBadges());
		}
		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72562), ValueTable.GetInt(72566) != 0));

		//count the score up if there was a penalty
		if(roundStats.PenaltyScore > ValueTable.GetInt(72574))
		{
			StartTween(scoreText, scoreFormat, PlayerController.Instance.InventoryCounts[ValueTable.GetInt(72578)] - roundStats.PenaltyScore, PlayerController.Instance.InventoryCounts[ValueTable.GetInt(72582)], ValueTable.GetFloat(72586), ValueTable.GetInt(72590) != 0);
			// This needs an FXPlayer on the score text, or the call throws and the coroutine
			// stops.
			scoreText.GetComponent<FXPlayer>().Play();
			yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72594), ValueTable.GetInt(72598) != 0));

			scoreText.GetComponent<FXPlayer>().Play(ValueTable.GetFloat(72606));
			yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72610), ValueTable.GetInt(72614) != 0));
		}
	}
	
	private IEnumerator transitionHighscoreBadges()
	{
		//pop up the rainbow
		yield return StartCoroutine(Tweener.ScaleTo(rainbow2.gameObject, Vector3.one * ValueTable.GetFloat(72642), ValueTable.GetFloat(72646), (EaseType)ValueTable.GetInt(72650), ValueTable.GetFloat(72654), ValueTable.GetInt(72658) != 0));

		//zoom in the badges
		for (int labelIndex = ValueTable.GetInt(72666); labelIndex < badges.Length; labelIndex += ValueTable.GetInt(72690)) 
		{
			StartCoroutine(Tweener.ScaleTo(badges[labelIndex].gameObject, Vector3.one * ValueTable.GetFloat(72670), ValueTable.GetFloat(72674), (EaseType)ValueTable.GetInt(72678), ValueTable.GetFloat(72682), ValueTable.GetInt(72686) != 0));
		}
		// The rainbow settles to normal size while the badges are still zooming in, since the
		// badge tweens are not yielded.
		yield return StartCoroutine(Tweener.ScaleTo(rainbow2.gameObject, Vector3.one, ValueTable.GetFloat(72694), (EaseType)ValueTable.GetInt(72698), ValueTable.GetFloat(72702), ValueTable.GetInt(72706) != 0));

		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72714), ValueTable.GetInt(72718) != 0));

		//set the badges back to normal size
		for (int spinIndex = ValueTable.GetInt(72726); spinIndex < badges.Length; spinIndex += ValueTable.GetInt(72746)) 
		{
			StartCoroutine(Tweener.ScaleTo(badges[spinIndex].gameObject, Vector3.one, ValueTable.GetFloat(72730), (EaseType)ValueTable.GetInt(72734), ValueTable.GetFloat(72738), ValueTable.GetInt(72742) != 0));
		}
		yield return StartCoroutine(Tweener.WaitFor(ValueTable.GetFloat(72750), ValueTable.GetInt(72754) != 0));
	}
}
