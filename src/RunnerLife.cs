/*
 * Extends enemy life for the runner by caching the Sprite child's FXPlayer at start, so
 * ShowDialogue can play a clip chosen by button id.
 */
using UnityEngine;
using Gameplay;

public class RunnerLife : EnemyLife {
	FXPlayer fxPlayer;
	protected override void Start(){
		base.Start ();
		fxPlayer = transform.FindChild("Sprite").GetComponent<FXPlayer>();
	}
	public override void TakeDamage(int damage, InjureType type){
		base.TakeDamage (damage, type);
	}
	public void ShowDialogue(ButtonId buttonId){
		string audioName = "RunnerDeath";
		string str;
		// The suffix is chosen by comparing the button id with a table value.
		if((int)buttonId == ValueTable.GetInt(6024)){
            str = "";
        }else{
			str = "";
		}
		fxPlayer.Play (audioName + str + "Translate");
	}
}
