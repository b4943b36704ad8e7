using UnityEngine;
using Gameplay;

public class CreditsGUIController : GUIManager 
{
	void Awake ()
    {
        // Logs the current scene's name as an analytics event on wake, before Start.
        AnalyticsManager.Instance.LogEvent(Application.loadedLevelName);
    }
	void Start () 
	{
		GetComponent<ScrollArea>().UpdateScreenBounds();
	}
	/// <summary>
	/// Dispatches on the button label; unmatched labels do nothing.
	/// </summary>
	public override void Action (string name)
	{
		switch(name)
		{
			case "Back to Menu":
			    // The second argument is true whenever the table value is nonzero.
			    Preferences.Instance.LoadScene(StringTable.Get(352), ValueTable.Get(648) != 0);
				break;
			// Each remaining label opens an external web page.
			case "Alex Morrow":
	            Application.OpenURL("http://alexmorrow.example");
				break;
			case "Sam Keller":
	            Application.OpenURL("http://www.samkeller.example");
				break;
			case "Jordan Pike":
	            Application.OpenURL("http://jordanpike.example/");
				break;
		}
	}
}
