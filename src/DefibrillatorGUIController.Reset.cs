using UnityEngine;
using Gameplay;

public partial class DefibrillatorGUIController
{
	/// <summary>
	/// Puts the panel back as it looked before its last run: paddles pressable, the revive dots
	/// whole, the charge meter dark, no blinking. The panel can be shown before its Start has run,
	/// so the lookups are made here when they are missing.
	/// </summary>
	private void ResetState()
	{
		if (_paddle1 == null)
		{
			Start();
		}

		_isBlinking = false;
		_paddle1.GetComponent<Button>().Selected = false;
		_paddle2.GetComponent<Button>().Selected = false;
		_paddle1.color = Color.white;
		_paddle2.color = Color.white;

		for (int i = 0; i < _gameOverECGDotClones.Length; i++)
		{
			_gameOverECGDotClones[i].scale = Vector3.one;
			_gameOverECGDotClones[i].color = Color.white;
		}

		for (int i = 0; i < _chargeMeterEntries.Length; i++)
		{
			Color color = _chargeMeterEntries[i].color;
			color.a = ValueTable.GetFloat(684);
			_chargeMeterEntries[i].color = color;
		}

		_revivesTextMesh.gameObject.transform.localScale = Vector3.one;
		_revivesTextMesh.gameObject.SetActive(false);
		_ecgAnimation.gameObject.SetActive(false);
	}
}
