/*
 * Shows queued text messages one at a time on two tk2d text meshes, this object's own and a
 * child's, and animates the first mesh's scale over each message's life. Every Show and Enqueue
 * overload fills omitted settings from ValueTable and ends in the six-argument Enqueue, which adds
 * an MSGInfo to a FIFO queue. Update takes the next message when the current slot is marked empty.
 * It then advances the display clocks by real time each frame and empties the slot when the clock
 * crosses a table threshold. ResetScroll sets the clock negative so it counts up again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Gameplay;

public partial class FeedbackMessage : MonoBehaviour 
{
	// Data stuff
	private struct MSGInfo
	{
		/// <summary>
		/// Update compares StartTime, which holds the caller's time argument, against the display
		/// clock, and a table value of it marks the slot empty.
		/// </summary>
		public string Text;
		public float StartTime;
		public float Duration;
		public int Repeats;
		public Color Color;
		public bool IsInstant;
	}
	private float prevTimeDisplaying = 0;
	private float currTimeDisplaying = 0;
	private float accuTimeDisplaying = 0;
	private float prevMSGStartTime = 0;
	private float maskingFade = 0;
	
	// Param stuff
	private tk2dTextMesh tm;
	private tk2dTextMesh tm2;
	
	/// <summary>
	/// Field initializers run at construction, before Start.
	/// </summary>
	private float currDeltaTime = ValueTable.GetFloat(7080);
	private float currFlashTime = ValueTable.GetFloat(7084);
	
	private Queue<MSGInfo> messageQueue = new Queue<MSGInfo>();
	private MSGInfo currMessage = new MSGInfo();
	
	void Start () 
	{
		currMessage.StartTime = ValueTable.GetFloat(6828);
		tm = GetComponent<tk2dTextMesh>();
		tm.renderer.enabled = ValueTable.GetInt(6832) != 0;
		tm2 = transform.GetChild(ValueTable.GetInt(6836)).GetComponent<tk2dTextMesh>();
		tm2.renderer.enabled = ValueTable.GetInt(6840) != 0;
	}
	
	void Update () 
	{
		// With no current message and an empty queue, nothing else runs this frame.
		if( currMessage.StartTime == ValueTable.GetFloat(6844) )
		{
			if( messageQueue.Count == 0 ) return;
			
			currMessage = messageQueue.Dequeue();
			tm.renderer.enabled = ValueTable.GetInt(6848) != 0;
			tm2.renderer.enabled = ValueTable.GetInt(6852) != 0;
			tm.color = currMessage.Color;
			
			if ( !currMessage.IsInstant )
			{
				// Instant messages skip Localizer2. They set the text directly, with maxChars
				// equal to its length, then Commit.
				Localizer2.Instance.ApplyText( tm, currMessage.Text );
				Localizer2.Instance.ApplyText( tm2, currMessage.Text );
			}
			else
			{
				tm.text = currMessage.Text; tm.maxChars = currMessage.Text.Length; tm.Commit();
				tm2.text = currMessage.Text; tm2.maxChars = currMessage.Text.Length; tm2.Commit();
			}
			
			// Restamping here keeps idle time before this message out of its first delta.
			prevMSGStartTime = Time.realtimeSinceStartup;
			
			currTimeDisplaying = ValueTable.GetFloat(6856);
			accuTimeDisplaying = ValueTable.GetFloat(6860);
			maskingFade = ValueTable.GetFloat(6864);
		}
		
		// Excute msg life
		currDeltaTime = currTimeDisplaying != ValueTable.GetFloat(6868)?
			Time.realtimeSinceStartup - prevMSGStartTime: ValueTable.GetFloat(6872);
		// The delta uses realtimeSinceStartup, so Time.timeScale does not affect it. Advancing the
		// stamp by it makes the next delta cover one frame.
		prevMSGStartTime += currDeltaTime;
		
		prevTimeDisplaying = currTimeDisplaying;
		
		currTimeDisplaying += currDeltaTime;
		
		float m = 
			maskingFade == ValueTable.GetFloat(6876) || accuTimeDisplaying > ValueTable.GetFloat(6880)?
			currDeltaTime: ValueTable.GetFloat(6884);

		accuTimeDisplaying += m;
		
		// Past StartTime minus Duration, the clock is rewound by the time remaining. For StartTime
		// 3, Duration 0.5 and clock 2.6, this calls ResetScroll(0.4), which gives -0.4.
		if( currMessage.StartTime > ValueTable.GetFloat(6888) && 
			currTimeDisplaying > currMessage.StartTime - currMessage.Duration)
		{
			ResetScroll( currMessage.StartTime - currTimeDisplaying );
		}
		
		// Runs only on the frame the clock crosses the threshold. Clearing Text lets Enqueue
		// accept the same string again.
		if( prevTimeDisplaying < ValueTable.GetFloat(6892) )
		{
			if( currTimeDisplaying >= ValueTable.GetFloat(6896) )
			{
				if( currDeltaTime != ValueTable.GetFloat(6900) )
				{
					tm.transform.localScale = Vector3.zero;
					tm.renderer.enabled = ValueTable.GetInt(6904) != 0;
					tm2.renderer.enabled = ValueTable.GetInt(6908) != 0;
					currMessage.StartTime = ValueTable.GetFloat(6912);
					currDeltaTime = ValueTable.GetFloat(6916);
					currMessage.Text = "";
					return ;
				}
			}
		}
		
		// The fade is the clock's absolute value over Duration, clamped. For clock -0.25 and
		// Duration 0.5, it is 0.5 before the clamp.
		maskingFade = currTimeDisplaying < ValueTable.GetFloat(6920)? -currTimeDisplaying: currTimeDisplaying;
		maskingFade = Mathf.Max( Mathf.Min( maskingFade/currMessage.Duration, ValueTable.GetFloat(6924) ), ValueTable.GetFloat(6928) );
		// Handling interlude
		if( accuTimeDisplaying % (currMessage.Duration * ValueTable.GetFloat(6932)) < 
			currMessage.Duration * currMessage.Repeats )
		{
			// During the first Duration times Repeats of each accuTimeDisplaying cycle, the scale
			// ping-pongs. Outside that span it stays at a table value.
			currFlashTime = ValueTable.GetFloat(6936) + Mathf.PingPong(accuTimeDisplaying, currMessage.Duration / ValueTable.GetFloat(6940))/ 
				(currMessage.Duration * ValueTable.GetFloat(6944));
		}
		else
		{
			currFlashTime = ValueTable.GetFloat(6948);
		}
		
		if ( currFlashTime == ValueTable.GetFloat(6952) )
		{
			// The scale is written only when it changes.
			if( tm.transform.localScale.x != maskingFade )
				tm.transform.localScale = Vector3.one * maskingFade;
		}
		else
		{
			if( tm.transform.localScale.x != currFlashTime )
				tm.transform.localScale = Vector3.one * currFlashTime;
		}
	}
	
	public void Show( string msg )
	{
		// Show uses its own ValueTable defaults, separate from those of Enqueue.
		Enqueue(msg, Color.white, ValueTable.GetFloat(6956), ValueTable.GetFloat(6960), ValueTable.GetInt(6964), ValueTable.GetInt(6968) != 0);
	}
	
	public void Show( string msg, Color color, float time )
	{
		Enqueue(msg, color, time, ValueTable.GetFloat(6972), ValueTable.GetInt(6976), ValueTable.GetInt(6980) != 0);
	}
	
	// Use this enqueue msg
	public void Enqueue( string msg )
	{
		Enqueue(msg, Color.white, ValueTable.GetFloat(6984), ValueTable.GetFloat(6988), ValueTable.GetInt(6992), ValueTable.GetInt(6996) != 0);
	}
	
	public void Enqueue( string msg, int flash )
	{
		Enqueue(msg, Color.white, ValueTable.GetFloat(7000), ValueTable.GetFloat(7004), flash, ValueTable.GetInt(7008) != 0);
	}
	
	public void Enqueue( string msg, Color color )
	{
		Enqueue(msg, color, ValueTable.GetFloat(7012), ValueTable.GetFloat(7016), ValueTable.GetInt(7020), ValueTable.GetInt(7024) != 0);
	}
	
	public void Enqueue( string msg, Color color, int flash )
	{
		Enqueue(msg, color, ValueTable.GetFloat(7028), ValueTable.GetFloat(7032), flash, ValueTable.GetInt(7036) != 0);
	}
	
	public void Enqueue( string msg, Color color, float time )
	{
		Enqueue(msg, color, time, ValueTable.GetFloat(7040), ValueTable.GetInt(7044), ValueTable.GetInt(7048) != 0);
	}
	
	public void Enqueue( string msg, Color color, float time, int flash )
	{
		Enqueue(msg, color, time, ValueTable.GetFloat(7052), flash, ValueTable.GetInt(7056) != 0);
	}
	
	public void Enqueue( string msg, Color color, float time, float margin )
	{
		Enqueue(msg, color, time, margin, ValueTable.GetInt(7060), ValueTable.GetInt(7064) != 0);
	}
	
	public void Enqueue( string msg, Color color, float time, float margin, int flash, bool isInstanceChannel)
	{
		// Only the message on screen is compared, so duplicates already waiting in the queue are
		// still added.
		if( msg.Equals(currMessage.Text) ) return;
		
		MSGInfo mi = new MSGInfo();
		mi.Text = msg;
		mi.Color = color;
		mi.StartTime = time;
		mi.Duration = margin;
		mi.Repeats = flash;
		mi.IsInstant = isInstanceChannel;
		
		messageQueue.Enqueue( mi );
		
		// At a table count with the slot empty, the clock is rewound before Update picks the
		// message up.
		if( messageQueue.Count == ValueTable.GetInt(7068) )
		{
			if( currMessage.StartTime == ValueTable.GetFloat(7072) )
				ResetScroll();
		}
	}
	
	public void ResetScroll()
	{
		ResetScroll( currMessage.Duration );
	}
	
	public void ResetScroll( float flashTime )
	{
		if( currTimeDisplaying >= ValueTable.GetFloat(7076) )
		{
			// Rewinds to minus the smaller of flashTime and the clock, so a clock of 1 with
			// flashTime 3 becomes -1.
			currTimeDisplaying = -Mathf.Min( flashTime, currTimeDisplaying );
		}
	}
}
