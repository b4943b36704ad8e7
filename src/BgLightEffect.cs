/*
 * Cycles a set of child background sprites, crossfading from the lit sprite to the next one in a
 * repeating loop. Start looks up the sprites by a formatted child name, sets the alpha of every
 * one except index zero, and resets the current index and the stop flag. StartPulse launches the
 * crossfade coroutine, and DimInactiveLights sets the stop flag and sets the alpha of the lights.
 * The coroutine and DimInactiveLights share _currentBackgroundLight and _stopPulse, so Start must
 * run before either of them.
 */
using Gameplay;
using UnityEngine;

#region UI
public class BgLightEffect : MonoBehaviour
{
	private bool _stopPulse;

	private tk2dSprite[] _background = new tk2dSprite[ValueTable.GetInt(57498)];

	private int _currentBackgroundLight = ValueTable.GetInt(57502);

	private void Start()
	{
		for (int i = ValueTable.GetInt(57446); i < ValueTable.GetInt(57462); i += ValueTable.GetInt(57458))
		{
			// Each child's name comes from the format string with the index plus a table offset,
			// and each child must carry a tk2dSprite.
			_background[i] = transform.FindChild(string.Format(StringTable.Get(9416), i + ValueTable.GetInt(57450))).GetComponent<tk2dSprite>();
			// Index zero keeps its authored alpha, so it starts as the lit sprite.
			if (i != 0)
			{
				SetAlpha(_background[i], ValueTable.GetFloat(57454));
			}
		}
		_currentBackgroundLight = ValueTable.GetInt(57466);
		_stopPulse = ValueTable.GetInt(57470) != 0;
	}

	public void StartPulse()
	{
		StartCoroutine(LightEffect());
	}

	//Fades the current light out and the next one in, cycling through the lights
	private System.Collections.IEnumerator LightEffect()
	{
		int newBackgroundLight;
		// The loop runs while _stopPulse is false; DimInactiveLights sets it and stops the cycle after
		// the current fade.
		while (!_stopPulse)
		{
			// The modulo wraps the next index, so the sprite after the last one is the first.
			newBackgroundLight = (_currentBackgroundLight + ValueTable.GetInt(77326)) % ValueTable.GetInt(77330);
			SetAlpha(_background[_currentBackgroundLight], ValueTable.GetFloat(77334));
			SetAlpha(_background[newBackgroundLight], ValueTable.GetFloat(77338));
			// The outgoing fade is started but not awaited, so it plays alongside the incoming
			// fade.
			StartCoroutine(Tweener.FadeTo(_background[_currentBackgroundLight].gameObject, ValueTable.GetFloat(77342), ValueTable.GetFloat(77346), (EaseType)ValueTable.GetInt(77350), ValueTable.GetFloat(77354), ValueTable.GetInt(77358) != 0));
			yield return StartCoroutine(Tweener.FadeTo(_background[newBackgroundLight].gameObject, ValueTable.GetFloat(77362), ValueTable.GetFloat(77366), (EaseType)ValueTable.GetInt(77370), ValueTable.GetFloat(77374), ValueTable.GetInt(77378) != 0));
			// The index advances only after the incoming fade finishes, so the next pass starts
			// from the sprite that was just faded in.
			_currentBackgroundLight = (_currentBackgroundLight + ValueTable.GetInt(77386)) % ValueTable.GetInt(77390);
		}
	}


	private void SetAlpha(tk2dSprite sprite, float value)
	{
		// Color is a struct, so it is copied, changed and assigned back.
		Color color = sprite.color;
		color.a = value;
		sprite.color = color;
	}

	public void DimInactiveLights()
	{
		_stopPulse = ValueTable.GetInt(57474) != 0;
		for (int i = ValueTable.GetInt(57478); i < ValueTable.GetInt(57490); i += ValueTable.GetInt(57486))
		{
			if (i != _currentBackgroundLight)
			{
				SetAlpha(_background[i], ValueTable.GetFloat(57482));
			}
		}
		// The current light gets its own alpha after the loop, which sets it apart from the other
		// lights.
		SetAlpha(_background[_currentBackgroundLight], ValueTable.GetFloat(57494));
	}
}
#endregion
