using System;
using Gameplay;
using UnityEngine;

public class RunnerAttack : EnemyAttack
{
	protected override void OnEnable()
	{
		base.OnEnable();
		if (this.animatedSprite == null)
		{
			this.animatedSprite = base.GetComponent<tk2dAnimatedSprite>();
		}
		// The clip is started only when a different one is current, so re-enabling does not
		// restart it.
		if (this.animatedSprite.CurrentClip == null || !this.animatedSprite.CurrentClip.name.Equals(StringTable.GetString(6726)))
		{
			this.animatedSprite.Play(StringTable.GetString(6726));
		}
		this.animatedSprite.Resume();
	}

	private void OnDisable()
	{
		this.animatedSprite.Pause();
	}

	private void Update()
	{
		this.attackTimer += Time.deltaTime;
		// Die disables this component, so this fires once per life; attackTimer is reset for the next
		// spawn.
		if (this.attackTimer > this.attackInterval)
		{
			base.GetComponent<RunnerDeath>().Die((InjureType)ValueTable.GetInt(5856));
			this.attackTimer = ValueTable.GetFloat(5860);
		}
	}
}
