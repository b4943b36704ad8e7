using System;
using Gameplay;
using UnityEngine;

public class RunnerAttack : EnemyAttack
{
	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.sprite == null)
		{
			this.sprite = base.GetComponent<tk2dAnimatedSprite>();
		}
		// The clip is started only when a different one is current, so re-enabling does not
		// restart it.
		if (this.sprite.CurrentClip == null || !this.sprite.CurrentClip.name.Equals(StringTable.GetString(6726)))
		{
			this.sprite.Play(StringTable.GetString(6726));
		}
		this.sprite.Resume();
	}

	private void OnDisable()
	{
		this.sprite.Pause();
	}

	private void Update()
	{
		this.showTime += Time.deltaTime;
		// Die disables this component, so this fires once per life; showTime is reset for the next
		// spawn.
		if (this.showTime > this.timeAttack)
		{
			base.GetComponent<RunnerDeath>().Die((InjureType)ValueTable.GetInt(5856));
			this.showTime = ValueTable.GetFloat(5860);
		}
	}
}
