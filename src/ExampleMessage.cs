/*
 * Menu item overriding both action handlers with empty bodies, so neither responds.
 */
using UnityEngine;
using Gameplay;

public class ExampleMessage : MenuItem
{
    protected override void OnFirstAction ()
	{		
	}
	
	protected override void OnSecondAction ()
	{
	}
}
