using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// TV static effect overlay, done by forcing the main camera pixel rect resolution
// Use TVTrick.BeginTurnOff() to start it

public class TVTrick : MonoBehaviour {

	// Changing the static texture
	private tk2dSprite StaticSprite;
	
	// When is active
	private bool active;
	public bool IsRunning
	{
		get {
			return active;
		}
	}
	
	private float fadeTime = Gameplay.ValueTable.GetFloat(14532);

	// LifeCycle management
	
	void Start()
	{
		// Get the static overlay sprite
		StaticSprite = GameObject.Find(Gameplay.StringTable.GetString(13545)).GetComponent<tk2dSprite>();
	}
	
	// Public interface

	public void BeginTurnOff()
	{
		StartCoroutine(Coroutine_TV_Static());
	}

	// Implementation

	private float Percentuale_Secondo(float seconds)
	{
		// The seconds-to-fade ratio is capped before evaluation, so the curve input stops changing
		// once the fade time has passed.
		return Gameplay.Localizer.RandomUtil.SampleSin(Gameplay.ValueTable.GetFloat(14516) + Gameplay.ValueTable.GetFloat(14520) * Mathf.Min(seconds / fadeTime, Gameplay.ValueTable.GetFloat(14524))) + Gameplay.ValueTable.GetFloat(14528);
	}
	
	IEnumerator Coroutine_TV_Static()
	{
		// Init
		fadeTime = Gameplay.ValueTable.GetFloat(76134);
		// Set at the start so IsRunning reports the effect while both phases run.
		active = Gameplay.ValueTable.GetInt(76138) != 0;
		
		Rect startr = tk2dCamera.inst.mainCamera.pixelRect;
		
		float startz = tk2dCamera.inst.zoomScale;

		float startres = tk2dCamera.inst.TargetResolution.x * tk2dCamera.inst.TargetResolution.x * Gameplay.ValueTable.GetFloat(76142);
		
		float ratiores = Gameplay.ValueTable.GetFloat(76146) / tk2dCamera.inst.TargetResolution.y;

		float time = Gameplay.ValueTable.GetFloat(76150);
		
		float p = Gameplay.ValueTable.GetFloat(76154);
		
		Rect newr = startr;
		
		// Unscaled real time is used so the effect still advances if the game time scale is paused
		// or slowed.
		float starttime = Time.realtimeSinceStartup;
		
		do
		{
			// Find out where we are in the sequence
			time = Time.realtimeSinceStartup - starttime;
			p = Percentuale_Secondo(time);
			
			// Zoom scale
			tk2dCamera.inst.zoomScale = startz * (Gameplay.ValueTable.GetFloat(76158) + (ratiores - Gameplay.ValueTable.GetFloat(76162)) * p);
			
			// Pixel rect scale
			// No need to modify y
			newr.xMax = startr.xMax * (Gameplay.ValueTable.GetFloat(76166) + ((Gameplay.ValueTable.GetFloat(76170) / startres) - Gameplay.ValueTable.GetFloat(76174)) * (Mathf.Min(time, fadeTime) / fadeTime));
			// Only xMax is changed; the rect's y and height stay as they were.
			tk2dCamera.inst.mainCamera.pixelRect = newr;
			
			yield return null;
		}
		while(time < fadeTime);

		// Switch the texture
		
		StaticSprite.renderer.enabled = Gameplay.ValueTable.GetInt(76182) != 0;
		
		starttime = Time.realtimeSinceStartup;
		// The second phase has its own length, scaled from the first phase's fade time.
		fadeTime *= Gameplay.ValueTable.GetFloat(76186);
				
		do
		{
			time = Time.realtimeSinceStartup - starttime;
			p = Percentuale_Secondo(time);
			
			// Static texture alpha fading in
			StaticSprite.color = Color.white - Color.black + Color.black * Mathf.Min((Time.realtimeSinceStartup - starttime) / fadeTime, Gameplay.ValueTable.GetFloat(76190));
			
			// Shrink
			newr.xMax = startr.xMax * (Gameplay.ValueTable.GetFloat(76194) / startres + (Gameplay.ValueTable.GetFloat(76198) - Gameplay.ValueTable.GetFloat(76202) / startres) * p);
			tk2dCamera.inst.mainCamera.pixelRect = newr;
			
			yield return null;
		}
		while(time < fadeTime);
		
		// Restores full colour before hiding the overlay so the next run starts from a known
		// colour.
		StaticSprite.color = Color.white - Color.black;
		StaticSprite.renderer.enabled = Gameplay.ValueTable.GetInt(76210) != 0;
		
		// Back to normal
		tk2dCamera.inst.zoomScale = startz;
		// Zoom and pixel rect are restored from the values saved at the start, undoing both
		// phases.
		tk2dCamera.inst.mainCamera.pixelRect = startr;

		active = Gameplay.ValueTable.GetInt(76214) != 0;
		
		yield return null;
	}
}
