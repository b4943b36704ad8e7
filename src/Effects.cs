/*
 * Animates a sprite, a text mesh or a plain transform by swinging a factor back and forth between
 * startValue and endValue over time. Depending on mode, the factor is applied as brightness, alpha
 * or scale. Start captures the baseline color and scale once. Update then recomputes the factor
 * every frame and writes it to whichever target was found, checking sprite first, then text, then
 * the transform.
 */
using UnityEngine;

public class Effects : MonoBehaviour
{
	public Effect		mode;
	public float		startValue;
	public float		endValue;
	/// <summary>
	/// Length of one half-cycle; the ping-pong position is divided by it, so it must be nonzero.
	/// </summary>
	public float		pingPongLength;
	public bool		useRealTime = false;

	tk2dBaseSprite		sprite;
	tk2dTextMesh		text;
	float			cTime = 0.0f;
	float			rTime = 0.0f;
	float			effectPercentage = 0.0f;
	Color			normalColor = Color.black;
	Color			effectColor = Color.black;
	float			normalAlpha = 0.0f;
	Vector3			normalScale = Vector3.zero;
	Vector3			effectScale = Vector3.zero;

	void Start( ) {

		sprite = GetComponent< tk2dBaseSprite >();
		text = GetComponent< tk2dTextMesh >();
		// Text-only modes disable this component when no text mesh is attached, even if a sprite
		// exists.
		if(text == null) {
			if(mode == Effect.ColorText || mode == Effect.AlphaText) {
				enabled = false;
				return;
			}
		}

		// Baseline for real-time mode, so elapsed time is measured from Start.
		rTime = Time.realtimeSinceStartup;
		if(sprite != null) {
			// The captured color is divided by the navigator's ZoomLevel, and its alpha is
			// restored afterwards.
			normalColor = sprite.color / Gameplay.PageNavigator.Instance.ZoomLevel;
			normalColor.a = sprite.color.a;
			normalScale = sprite.scale;
		}
		else if(text != null) {
			normalColor = text.color / Gameplay.PageNavigator.Instance.ZoomLevel;
			normalColor.a = text.color.a;
			normalScale = text.scale;
		}
		else {
			normalScale = transform.localScale;
		}
	}

	void Update() {

		// Real-time mode ignores Time.timeScale; otherwise scaled frame deltas accumulate.
		if(useRealTime == true) cTime = Time.realtimeSinceStartup - rTime; else cTime += Time.deltaTime;
		// Example: start 0.5, end 1, length 2, cTime 3 gives PingPong 1, fraction 0.5, factor
		// 0.75.
		effectPercentage = startValue + (endValue - startValue) * (Mathf.PingPong(cTime, pingPongLength) / pingPongLength);

		switch(mode) {

			// Scales the stored RGB but keeps the current alpha, so brightness changes rather than
			// transparency.
			case Effect.AlphaText:
				if(sprite != null) {
					normalAlpha = sprite.color.a;
					effectColor = normalColor * effectPercentage;
					effectColor.a = normalAlpha;
					sprite.color = effectColor;
				}
				else if(text != null) {
					normalAlpha = text.color.a;
					effectColor = normalColor * effectPercentage;
					effectColor.a = normalAlpha;
					text.color = effectColor;
					text.Commit();
				}
			break;
			// The factor becomes the alpha value directly.
			case Effect.Alpha:
				if(sprite != null) {
					effectColor = sprite.color;
					effectColor.a = effectPercentage;
					sprite.color = effectColor;
				}
				else if(text != null) {
					effectColor = text.color;
					effectColor.a = effectPercentage;
					text.color = effectColor;
					text.Commit();
				}
			break;
			// Multiplies the scale captured in Start, so a factor of 1 restores the original size.
			case Effect.Scale:
				if(sprite != null) {
					sprite.scale = normalScale * effectPercentage;
				}
				else if(text != null) {
					text.scale = normalScale * effectPercentage;
					text.Commit();
				}
				else {
					transform.localScale = normalScale * effectPercentage;
				}
			break;
			// Only x is replaced; the other axes keep their current values.
			case Effect.ScaleX:
				if(sprite != null) {
					effectScale = sprite.scale;
					effectScale.x = normalScale.x * effectPercentage;
					sprite.scale = effectScale;
				}
				else if(text != null) {
					effectScale = text.scale;
					effectScale.x = normalScale.x * effectPercentage;
					text.scale = effectScale;
					text.Commit();
				}
				else {
					effectScale = transform.localScale;
					effectScale.x = normalScale.x * effectPercentage;
					transform.localScale = effectScale;
				}
			break;
			case Effect.ScaleY:
				if(sprite != null) {
					effectScale = sprite.scale;
					effectScale.y = normalScale.y * effectPercentage;
					sprite.scale = effectScale;
				}
				else if(text != null) {
					effectScale = text.scale;
					effectScale.y = normalScale.y * effectPercentage;
					text.scale = effectScale;
					text.Commit();
				}
				else {
					effectScale = transform.localScale;
					effectScale.y = normalScale.y * effectPercentage;
					transform.localScale = effectScale;
				}
			break;
		}
	}
}
