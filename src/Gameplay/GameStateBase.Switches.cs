using UnityEngine;

namespace Gameplay
{
    // Second half of the state base: the level groups the states switch, and the tutorial step
    // helpers.
    public abstract partial class GameStateBase
    {
        //These methods show or hide one group of level objects each
        protected void ToggleGroupA(bool status)
        {
            leftSpawn.gameObject.SetActive(status);
        }

        protected void ToggleGroupB(bool status)
        {
            rightSpawn.gameObject.SetActive(status);
        }

        protected void ToggleGroupC(bool status)
        {
            topSpawn.gameObject.SetActive(status);
        }

        protected void ToggleGroupD(bool status)
        {
            bottomSpawn.gameObject.SetActive(status);
        }

        protected void ToggleGroupE(bool status)
        {
            exitPoint.gameObject.SetActive(status);
            entrancePoint.gameObject.SetActive(status);
        }

        //These methods switch the level's play areas on or off while a round runs or is paused
        protected void SetWeaponRepairEnabled(bool status)
        {
            weaponSlot.gameObject.SetActive(status);
        }

        protected void SetWeaponUpgradeEnabled(bool status)
        {
            topSpawn.gameObject.SetActive(status);
        }

        protected void SetBuildingEnabled(bool status)
        {
            bottomSpawn.gameObject.SetActive(status);
        }

        protected void SetShopEnabled(bool status)
        {
            entrancePoint.gameObject.SetActive(status);
        }

        protected void SetMenuEnabled(bool status)
        {
            exitPoint.gameObject.SetActive(status);
        }

        //This method turns the input of both players on or off and leaves them visible
        protected void SetPlayerInputEnabled(bool status)
        {
            playersRoot.transform.FindChild(StringTable.Get(9292)).GetComponent<PlayerInput>().enabled = status;
            playersRoot.transform.FindChild(StringTable.Get(9315)).GetComponent<PlayerInput>().enabled = status;
        }

        //These methods show or hide the side, exit and GUI containers of the tutorial
        protected void ShowSideContainers(bool status)
        {
            leftSpawn.gameObject.SetActive(status);
            rightSpawn.gameObject.SetActive(status);
        }

        protected void ShowExitContainer(bool status)
        {
            exitPoint.gameObject.SetActive(status);
        }

        protected void ShowGuiContainer(bool status)
        {
            LevelManager.Instance.GuiManager.gameObject.SetActive(status);
        }

        //This method marks the running tutorial step as done
        protected void CompleteStep()
        {
            ((TutorialManager)LevelManager.Instance).StepCompleted = true;
        }

        //This method shows or hides the hint arrow, whichever is not showing
        protected void ToggleHighlight()
        {
            TutorialManager tutorial = (TutorialManager)LevelManager.Instance;
            if (tutorial.IsHintArrowVisible)
                tutorial.HideHintArrow();
            else
                tutorial.ShowHintArrow();
        }

        //Returns the first tutorial page of this step; the pages follow the order of the steps
        protected int GetStartPage()
        {
            return (int)gameState - (int)Constants.GameStateType.Tutorial;
        }
    }
}
