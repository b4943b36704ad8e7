using UnityEngine;
using Gameplay;

public partial class FeedbackMessage
{
	/// <summary>
	/// Drops the waiting messages and ends the one on screen at once, as Update does when a
	/// message runs out.
	/// </summary>
	public void Hide()
	{
		messageQueue.Clear();
		tm.transform.localScale = Vector3.zero;
		tm.renderer.enabled = false;
		tm2.renderer.enabled = false;
		currMessage.StartTime = ValueTable.GetFloat(6912);
		currDeltaTime = ValueTable.GetFloat(6916);
		currMessage.Text = "";
	}
}
