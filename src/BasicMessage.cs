/*
 * A menu item whose first and second actions both do nothing.
 */
using UnityEngine;
using Gameplay;

public class BasicMessage : MenuItem
{
    protected override void OnFirstAction ()
	{
	}
	protected override void OnSecondAction ()
	{
	}
}
