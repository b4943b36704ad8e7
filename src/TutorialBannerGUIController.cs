/*
 * Plays a tutorial banner. When shown, it sets localized text on a child label, sets the label's
 * alpha from a table value, plays an effect and starts a coroutine. The coroutine waits, fades the
 * label, waits again, then pops the current page, sets a checkpoint and changes the game state.
 * Awake fills both fields that ShowEffect uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Constants;
using Gameplay;
using UnityEngine;

public class TutorialBannerGUIController : AnimatedTextBase
{
	private tk2dTextMesh bannerLabel;

	public float fadeDuration;

	private FXPlayer myFXPlayer;

	private void Awake()
	{
		bannerLabel = transform.FindChild(StringTable.Get(1)).GetComponent<tk2dTextMesh>();
		myFXPlayer = GetComponent<FXPlayer>();
	}

	public override void ShowEffect()
	{
		base.ShowEffect();
		Localizer2.Instance.ApplyText(bannerLabel, StringTable.Get(3018));
		FadeTextOut();
		StartCoroutine(BannerRoutine());
		myFXPlayer.Play(StringTable.Get(2071));
	}

	private void FadeTextOut()
	{
		Color color = bannerLabel.color;
		color.a = ValueTable.GetFloat(2500);
		bannerLabel.color = color;
		bannerLabel.Commit();
	}

	public override void Action(string name)
	{
	}

	private IEnumerator BannerRoutine()
	{
		// Each wait and the fade is yielded, so they run one after another. Each takes
		// fadeDuration divided by its own table value.
		yield return StartCoroutine(Tweener.WaitFor(fadeDuration / ValueTable.GetFloat(74546), ValueTable.GetInt(74550) != 0));
		yield return StartCoroutine(Tweener.FadeTo(bannerLabel.gameObject, ValueTable.GetFloat(74558), fadeDuration / ValueTable.GetFloat(74562), (EaseType)ValueTable.GetInt(74566), ValueTable.GetFloat(74570), ValueTable.GetInt(74574) != 0));
		yield return StartCoroutine(Tweener.WaitFor(fadeDuration / ValueTable.GetFloat(74582), ValueTable.GetInt(74586) != 0));
		// Navigation, the checkpoint and the game-state change run only after both waits and the
		// fade have finished.
		PageNavigator.Instance.Pop();
		CheckpointManager.Instance.SetCheckpoint(StringTable.Get(22310), ValueTable.GetInt(74594) != 0);
		LevelManager.Instance.ChangeGameState((GameStateType)ValueTable.GetInt(74598));
	}
}
