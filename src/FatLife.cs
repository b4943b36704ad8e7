using UnityEngine;
using Gameplay;

/// <summary>
/// Hits can raise a side shield effect. ShowAttackMessage replays that effect on demand and cuts
/// off any clip already running.
/// </summary>
public class FatLife : EnemyLife {
	//Variables
	private FXPlayer sideShieldEffect;
	private ButtonId side = (ButtonId)ValueTable.GetInt(5240);

	//Functions
	protected override void Start() {
		//Call the parent
		base.Start();
		//Get the side protection effect
		sideShieldEffect = 
			transform.FindChild(StringTable.GetString(6313))
				.GetComponent<FXPlayer>();
	}//fin function

	/// <summary>
	/// A new shield only starts if no effect is playing and the enemy count divides evenly by the
	/// table value. A table value of zero throws DivideByZeroException.
	/// </summary>
	public override void TakeDamage(int auxLife, 
		InjureType receivedWeapon) {
		//Call the parent
		base.TakeDamage(auxLife, receivedWeapon);
		//If left or right side not being hit
		if(!sideShieldEffect.IsPlaying) {
			//And we are able
			if(EnemyManager.enemies.Count % 
				ValueTable.GetInt(5212) == 0) {
				//Check what side it's hit
				side = transform.position.x < 
					LevelManager.Instance.LevelCenter.x ? 
						(ButtonId)ValueTable.GetInt(5216) : (ButtonId)ValueTable.GetInt(5220);
				//Set side protection effect
				sideShieldEffect.Play(string.Format(StringTable.GetString(6191) + 
					((int)side == ValueTable.GetInt(5224) ? StringTable.GetString(6198) : StringTable.GetString(6207)) + 
					StringTable.GetString(6348), 
					Localizer.RandomUtil.Range(ValueTable.GetInt(5228), ValueTable.GetInt(5232))));
			}//fin if
		}//fin if
	}//fin function

	/// <summary>
	/// The parameter hides the side field. Stopping first makes this clip replace a running shield
	/// instead of waiting for it.
	/// </summary>
	public void ShowAttackMessage (ButtonId side) {
		//Check if there is an effect playing
		if (sideShieldEffect.IsPlaying) {
			//Then stop it
			sideShieldEffect.Stop();
		}//fin if
		//Play the effect
		sideShieldEffect.Play (StringTable.GetString(6191) + ((int)side == ValueTable.GetInt(5236) ? StringTable.GetString(6198) : StringTable.GetString(6207)) + StringTable.GetString(6371));
	}//fin function
}
