/*
 * A menu item whose two action overrides are both left empty.
 */
using UnityEngine;
using Gameplay;

public class InternetConnectionMessage : MenuItem {
    protected override void OnFirstAction()
    {
    }
    protected override void OnSecondAction()
    {
    }
}
