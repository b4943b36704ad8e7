using UnityEngine;
using Wave_Constants;
using Wave_DynamicInputs;

namespace Gameplay
{
    // Base class for the GameState, contains the abstract methods that are implemented by the various state classes 
    public abstract partial class GameStateBase
    {
        protected Constants.GameStateType gameState;  
        protected SpawnZombies spawner;      
        protected GameObject levelRoot;
        protected GameObject uiRoot;
        protected GameObject playersRoot;
        protected Transform weaponSlot;
        protected Transform leftSpawn;
        protected Transform rightSpawn;
        protected Transform exitPoint;
        protected Transform entrancePoint;
        protected Transform topSpawn;
        protected Transform bottomSpawn;
        protected GameObject signalA;
        protected GameObject signalB; 
        protected GameObject signalC; 
        protected GameObject signalD; 
        protected GameObject signalE; 
        protected GameObject overlay; 

        public abstract void OnEnter();
        public abstract void OnExit();
        public abstract void OnUpdate(); 

        /// Returns the current game state
        public Constants.GameStateType GetGameState()
        {
            return this.gameState;
        }

        //This method shows or hides both players and turns their input on or off
        public void SetPlayersActive(bool status)
        {
            // FindChild returns null for a missing child, so both avatars must exist under the
            // players root or every later line here throws.
            Transform player = playersRoot.transform.FindChild (StringTable.Get (9292));
            Transform player0 = playersRoot.transform.FindChild (StringTable.Get (9315));

            // Both players reload every time this runs, whether they are being shown or hidden.
            player.GetComponent<PlayerShoots> ().ResetCooldown ();
            player0.GetComponent<PlayerShoots> ().ResetCooldown ();

            player.renderer.enabled = status;
            player0.renderer.enabled = status;
            // The avatar and two named children have separate renderers, so each one has to be
            // switched on its own to hide the whole player.
            player.FindChild (StringTable.Get (13140)).renderer.enabled = status;
            player.FindChild (StringTable.Get (13121)).renderer.enabled = status;
            player0.FindChild (StringTable.Get (13140)).renderer.enabled = status;
            player0.FindChild (StringTable.Get (13121)).renderer.enabled = status;

            // Input is switched with visibility so a hidden player cannot act.
            player.GetComponent<PlayerInput> ().enabled = status;
            player0.GetComponent<PlayerInput> ().enabled = status;
        }

        public virtual void OnStateMessage(string message)
        {
        }

        //This method pauses or stops the zombie spawning
        protected void SetSpawningEnabled(bool status)
        {
            // A true status calls UpdateSpawnPause and a false one calls UpdateSpawnStop, so the
            // argument picks between these two calls.
            if (status)
                spawner.UpdateSpawnPause ();
            else
                spawner.UpdateSpawnStop ();
        }

        //This method shows or hides the overlay and the signal objects
        protected void SetLightsEnabled (bool status)
        {

            overlay.renderer.enabled = status;
            // When turning off, all five signals are set from fixed table values no matter what
            // the player has earned.
            if (!status) {
                signalA.renderer.enabled = ValueTable.GetInt (14092) != 0;
                signalB.renderer.enabled = ValueTable.GetInt (14096) != 0;
                signalC.renderer.enabled = ValueTable.GetInt (14100) != 0;
                signalD.renderer.enabled = ValueTable.GetInt (14104) != 0;
                signalE.renderer.enabled = ValueTable.GetInt (14108) != 0;
            } else {
                // When turning on, a signal is only touched if its health flag is set; otherwise
                // it keeps whatever state it already had, including one left over from a previous
                // call.
                if (LevelManager.Instance.PlayerHealth.HasHealth)
                    signalA.renderer.enabled = ValueTable.GetInt (14112) != 0;
                // One flag drives signals B to E together, so they change as a group and never one
                // at a time.
                if (LevelManager.Instance.PlayerHealth.HasShield) {
                    signalB.renderer.enabled = ValueTable.GetInt (14116) != 0;
                    signalC.renderer.enabled = ValueTable.GetInt (14120) != 0;
                    signalD.renderer.enabled = ValueTable.GetInt (14124) != 0;
                    signalE.renderer.enabled = ValueTable.GetInt (14128) != 0;
                }
            }
        }

        //This method turns the level's weapon subsystems on or off
        protected void SetLevelSubsystemsEnabled(bool status)
        {
            // All three weapon slots always get the same status; there is no way to switch just
            // one from here.
            LevelManager.Instance.Weapons.SetMuzzleFlashEnabled(status);
            LevelManager.Instance.Weapons.SetFlameEnabled(status);
            LevelManager.Instance.Weapons.SetExplosionEnabled(status);
        }

        //This function clears the level's weapon effects
        protected void StartLevelSystems ()
        {
            LevelManager.Instance.Weapons.StopMuzzleEffects ();
            LevelManager.Instance.Weapons.StopFlameEffects ();
            LevelManager.Instance.Weapons.StopExplosionEffects ();
        }

        //This method triggers the zombie's action for the first four kinds
        protected void ApplyZombieAction(Transform enemy)
        {
            ZombieKind type = enemy.GetComponent<EnemyInfo> ().EnemyType;

            // The enemy kind is offset by a table value, so only the four kinds right after that
            // base trigger their death; every other kind falls through the switch untouched.
            switch ((int)type - ValueTable.GetInt (14172)) {
            case 0:
            case 1:
            case 2:
            case 3:
                enemy.GetComponent<EnemyDeath> ().Trigger ();
                break;
            }
        }
    }

    // This class is a concrete class which looks up the scene objects that are
    // needed by all the child classes
    public class LevelStateBase : GameStateBase
    {
        //Constructor 
        public LevelStateBase()
        {
            // GameObject.Find only sees active objects, so each state must be built while the
            // scene objects are loaded and active; the chained .transform and GetComponent calls
            // throw if a lookup fails.
            playersRoot = GameObject.Find (StringTable.Get (67));
            spawner = GameObject.Find (StringTable.Get (6420)).GetComponent<SpawnZombies>();
            uiRoot = GameObject.Find (StringTable.Get (12722));
            weaponSlot = GameObject.Find (StringTable.Get (3579)).transform.FindChild(StringTable.Get (1243));
            leftSpawn = GameObject.Find (StringTable.Get (13470)).transform;
            topSpawn = GameObject.Find (StringTable.Get (6034)).transform;
            bottomSpawn = GameObject.Find (StringTable.Get (6012)).transform;
            rightSpawn = GameObject.Find (StringTable.Get (6620)).transform;
            exitPoint = GameObject.Find (StringTable.Get (13483)).transform;
            entrancePoint = GameObject.Find (StringTable.Get (7563)).transform;
            signalA = GameObject.Find (StringTable.Get (12784));
            signalB = GameObject.Find (StringTable.Get (12813));
            signalC = GameObject.Find (StringTable.Get (12928));
            signalD = GameObject.Find (StringTable.Get (12852));
            signalE = GameObject.Find (StringTable.Get (12891));
            overlay = GameObject.Find (StringTable.Get (2978));
            levelRoot = GameObject.Find (StringTable.Get (9336));
        }

        //These methods are defined to satisfy the abstract class requirements
        public override void OnEnter()
        {
        }

        //These methods are defined to satisfy the abstract class requirements
        public override void OnExit()
        {
        }

        //These methods are defined to satisfy the abstract class requirements
        public override void OnUpdate()
        {
        }

        // Resets the players, the spawning and the pooled objects of the level
        protected void RunLevelUpdate()
        {
            // Players and spawning are settled before the pools are emptied, so no new zombies or
            // shots appear while objects are being returned.
            SetPlayersActive(ValueTable.GetInt (14176) != 0);
            SetSpawningEnabled (ValueTable.GetInt (14180) != 0);
            // Each loop below starts and steps by table values, and an empty tag search simply
            // skips its loop.
            GameObject[] swarms = GameObject.FindGameObjectsWithTag (StringTable.Get (13419));
            if (swarms != null) {
                for (int i = ValueTable.GetInt (14184); i < swarms.Length; i += ValueTable.GetInt (14188)) {
                    ApplyZombieAction (swarms [i].transform);
                }
            }

            GameObject[] enemyPool = GameObject.FindGameObjectsWithTag (StringTable.Get (13430));
            for (int i = ValueTable.GetInt (14192); i < enemyPool.Length; i += ValueTable.GetInt (14196)) {
                enemyPool [i].GetComponent<PoolObject> ().ReturnToPool ();
            }

            GameObject[] bulletPool = GameObject.FindGameObjectsWithTag (StringTable.Get (6620));
            for (int i = ValueTable.GetInt (14200); i < bulletPool.Length; i += ValueTable.GetInt (14204)) {
                bulletPool [i].GetComponent<PoolObject> ().ReturnToPool ();
            }

            GameObject[] coinsPool = GameObject.FindGameObjectsWithTag (StringTable.Get (13455));
            for (int i = ValueTable.GetInt (14208); i < coinsPool.Length; i += ValueTable.GetInt (14212)) {
                coinsPool [i].GetComponent<PoolObject> ().ReturnToPool ();
            }

            // Lights and weapon systems are restored only after every pool has been cleared.
            SetLightsEnabled (ValueTable.GetInt (14216) != 0);
            StartLevelSystems ();
        }
   
    }

    /// <summary>
    /// This class is the state that is active while a round is played
    /// </summary>
    public sealed class PlayingState : LevelStateBase
    {
        //Constructor
        public PlayingState()
        {
            // The state type comes from a table value cast to the enum, so GetGameState returns
            // whatever that value maps to.
            this.gameState = (Constants.GameStateType)ValueTable.GetInt (14268);
        }

        // This state calls all the functions in the relevant scripts and sets the environment up for the player
        public override void OnEnter()
        {
            // The checkpoint is started before anything is shown, so the round has its start state
            // when players and spawning come back.
            CheckpointManager.Instance.SetMasterVolume(ValueTable.GetFloat (14220));

            SetPlayersActive(ValueTable.GetInt (14224) != 0);
            SetSpawningEnabled (ValueTable.GetInt (14228) != 0);
            ShowLeftSpawn (ValueTable.GetInt (14232) != 0);
            ShowRightSpawn (ValueTable.GetInt (14236) != 0);
            ShowTopSpawn (ValueTable.GetInt (14240) != 0);
            ShowBottomSpawn (ValueTable.GetInt (14244) != 0);
            ShowExitAndEntrance (ValueTable.GetInt (14248) != 0);
            SetLightsEnabled (ValueTable.GetInt (14252) != 0);
            SetLevelSubsystemsEnabled (ValueTable.GetInt (14256) != 0);

            // The pending flag is overwritten before the first screen is shown, so that screen
            // does not depend on the flag staying set.
            if (SaveManager.Instance.Player.Pending) {
                SaveManager.Instance.Player.Pending = ValueTable.GetInt (14260) != 0;
                LevelManager.Instance.GuiManager.StartLevelIntro ();
            } else {
                LevelManager.Instance.Hud.StartPanelCycle ();
            }

            // Time scale is set last, so the world only runs again after players, groups, lights
            // and subsystems have been configured.
            Time.timeScale = ValueTable.GetFloat (14264);
        }

        // This method is defined to satisfy the abstract class requirements
        public override void OnExit()
        {
        }

        // This method is defined to satisfy the abstract class requirements
        public override void OnUpdate()
        {
        }
    }

    /// This class is the state that is active while the menu is shown
    public sealed class MenuState : LevelStateBase
    {
        //Constructor 
        public MenuState()
        {
            gameState = (Constants.GameStateType)ValueTable.GetInt (14304);
        }

        // This state hides the level, resets the progress and saves it
        public override void OnEnter()
        {
            // The level groups, lights and subsystems are switched before progress is reset, so
            // the menu never shows a running level with reset data.
            ShowLeftSpawn (ValueTable.GetInt (14272) != 0);
            ShowRightSpawn (ValueTable.GetInt (14276) != 0);
            ShowTopSpawn (ValueTable.GetInt (14280) != 0);
            ShowBottomSpawn (ValueTable.GetInt (14284) != 0);
            ShowExitAndEntrance (ValueTable.GetInt (14288) != 0);
            SetLightsEnabled (ValueTable.GetInt (14292) != 0);
            SetLevelSubsystemsEnabled (ValueTable.GetInt (14296) != 0);

            // All in-memory progress and the backup are reset before SavePrimary, so the saved
            // file holds the reset state and not the last round.
            CheckpointManager.Instance.ResetCheckpoints();
            LevelManager.Instance.PlayerStats.Reset ();
            SaveManager.Instance.DeleteBackup ();
            SaveManager.Instance.Player.ResetToDefaults ();
            SaveManager.Instance.SavePrimary ();
            // This preference is written after the save and on its own, so it is stored separately
            // from the primary save.
            Preferences.Instance.LoadScene(StringTable.Get (13528), ValueTable.GetInt (14300) != 0);
        }

        // These methods are defined to satisfy the abstract class requirements
        public override void OnExit()
        {
        }

        //These methods are defined to satisfy the abstract class requirements
        public override void OnUpdate()
        {
        }
    }
}
