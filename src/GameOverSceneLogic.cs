/*
 * On start, resets the time scale to 1, shows the game-over sprite frame whose index is the
 * player's coin count, and makes that sprite the navigator's zoom root. It then hides the
 * "Emisora" animated text and pushes it onto the page navigator.
 */
using UnityEngine;
using Gameplay;

public class GameOverSceneLogic : MonoBehaviour {
	private AnimatedTextBase _guiManagerGameOver;
	private bool _isGameOver = false;

	public bool IsGameOver {
		get { return _isGameOver;}
		set { _isGameOver = value; }
	}

	public bool showAds;
	private tk2dSprite _gameOverSprite;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		_gameOverSprite = GameObject.Find("GameOverSprite").GetComponent<tk2dSprite>();
		_gameOverSprite.spriteId = PlayerController.Instance.CoinCount;
		PageNavigator.Instance.SetZoomRoot(_gameOverSprite.gameObject);

		_guiManagerGameOver = GameObject.Find("Emisora").GetComponent<AnimatedTextBase>();
		_guiManagerGameOver.HideEffect();
		PageNavigator.Instance.Push(_guiManagerGameOver);
	}
}
