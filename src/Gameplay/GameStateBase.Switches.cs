using UnityEngine;

namespace Gameplay
{
    // Second half of the state base: the level groups the states switch, and the tutorial step
    // helpers.
    public abstract partial class GameStateBase
    {
        //These methods show or hide one spawn point each, or the exit and entrance together
        protected void ShowLeftSpawn(bool status)
        {
            leftSpawn.gameObject.SetActive(status);
        }

        protected void ShowRightSpawn(bool status)
        {
            rightSpawn.gameObject.SetActive(status);
        }

        protected void ShowTopSpawn(bool status)
        {
            topSpawn.gameObject.SetActive(status);
        }

        protected void ShowBottomSpawn(bool status)
        {
            bottomSpawn.gameObject.SetActive(status);
        }

        protected void ShowExitAndEntrance(bool status)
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
