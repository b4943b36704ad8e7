/*
 * Shared base for tutorial steps: OnEnter logs an analytics event named after the current game
 * state, finds the scene's spawn and feedback objects, and clears effectPlaying and elapsedTime;
 * OnUpdate ends the timed event under the same name; OnExit advances elapsedTime, which subclasses
 * compare with waitDuration after calling the base.
 */
using UnityEngine;

namespace Gameplay
{
public abstract class TutorialStepBase : GameStateBase {

protected float waitDuration;
protected float elapsedTime;

protected SpawnZombiesTutorial spawnTutorial;
protected bool effectPlaying;
protected MenuItem highlightTarget;
protected int pageIndex;
protected int zombieCount;
protected float fadeDuration;

protected FeedbackMessage feedback;

protected bool skipIntro;

protected TutorialStepBase () {
	waitDuration = 2.0f;
	skipIntro = true;
}

public override void OnEnter() {
	AnalyticsManager.Instance.LogEvent (LevelManager.Instance.GetGameState().ToString(), true);

	weaponSlot = GameObject.Find(StringTable.Get(3579)).transform.FindChild(StringTable.Get(1243));
	
	
	spawnTutorial= GameObject.Find(StringTable.Get(6420)).GetComponent<SpawnZombiesTutorial>();
	feedback = GameObject.Find(StringTable.Get(20180)).GetComponent<FeedbackMessage>();
	effectPlaying = false;
	elapsedTime = 0.0f;
}

public override void OnUpdate() {
	AnalyticsManager.Instance.EndTimedEvent(LevelManager.Instance.GetGameState().ToString());
}

public override void OnExit() {
	 
	// Uses scaled time, so it stalls whenever Time.timeScale is 0.
	elapsedTime += Time.deltaTime;
}

protected void GoToState(Constants.GameStateType nextState) {
	// Marks the step as handled before the manager changes state.
	effectPlaying = true;
	((TutorialManager)LevelManager.Instance).ChangeState(nextState);
}

protected void PulseAlpha(tk2dSprite sprite) {
	Color color = sprite.color;
	// PingPong over 1 cycles the alpha once per second: elapsedTime 0.25 gives 0.5, 0.5 gives 1,
	// and 0.75 gives 0.5.
	color.a = Mathf.PingPong(elapsedTime * 2, 1.0f);
	sprite.color = color;
}

void StopEnemy(Transform enemy) {
	enemy.GetComponent<tk2dAnimatedSprite>().enabled = false;
	enemy.GetComponent<tk2dAnimatedSprite>().color = Color.white;
	enemy.GetComponent<EnemyDeath>().Stop();
}
}
}
