/*
 * Defines the serializable gameplay actions a level runs in response to events. Each class
 * subclasses GameplayAction, keeps its targets in serialized fields set ahead of time, and does
 * its work in an Invoke override that returns true except where noted. Many actions touch one
 * object or, when IsGroupAction is set, look up a named group through LevelGroupManager and apply
 * the same change to each live member. Minigame-wide actions walk the list from
 * Minigame.GetGameplayObjects and set IsVisible or IsActive directly. Other actions drive shared
 * singletons and static controllers: the inventory, audio manager, mentor, camera touch flag and,
 * in LoadLevelAction, the level loader, which chains rate window, loading screen and scene change
 * through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Moves one object to a fixed grid position stored in the action; there is no group variant.
    /// </summary>
    [System.Serializable]
    public class ChangeGameplayObjectPositionToAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;
        [SerializeField]
        public Math.Vector2i Position;

        public ChangeGameplayObjectPositionToAction()
        {
        }

        public override bool Invoke()
        {
            // The Equals(null) test is the null guard used across this file: on a Unity object it
            // also reports a destroyed object as null, so the target is skipped instead of
            // touched. A missing target is not an error, and Invoke still returns true.
            if (ActionObject != null && (!ActionObject.Equals(null)))
            {
                Debug.Log("ACTION! Change position to: " + this.ActionObject.ID.Name);
                // Position is assigned as a whole; the old value is not kept, so repeated calls
                // leave the object on the same cell.
                this.ActionObject.Position = Position;
            }
            return true;
        }
    }

    /// <summary>
    /// Relative rotation: adds RotationDegrees to the current value, either on ActionObject or on
    /// each group member.
    /// </summary>
    [System.Serializable]
    public class ChangeGameplayObjectRotationByAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;
        [SerializeField]
        public int RotationDegrees;
        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        /// <summary>
        /// Used only in group mode, to resolve GroupName into a group.
        /// </summary>
        [SerializeField]
        public GroupManager LevelGroupManager;

        public ChangeGameplayObjectRotationByAction()
        { 
        }

        public override bool Invoke()
        {
            // IsGroupAction picks the target. When false, only ActionObject is used and GroupName
            // and LevelGroupManager are ignored. When true, ActionObject is ignored.
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Change rotation by: " + this.ActionObject.ID.Name);
                    // Accumulates: an object at 90 with RotationDegrees 45 ends at 135, and a
                    // second run gives 180. No wrapping into 0..359 is done here.
                    this.ActionObject.Rotation += RotationDegrees;
                }
            }
            else
            {
                // The group is looked up by name on every call, so membership changes between
                // calls are picked up. The result is used without a null check, so GroupName must
                // name an existing group.
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    // Members are checked one by one; a destroyed member is skipped and the loop
                    // goes on with the rest.
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Change rotation by: " + objectInGroup.ID.Name);
                        objectInGroup.Rotation += RotationDegrees;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Absolute rotation: unlike ChangeGameplayObjectRotationByAction, the stored degrees replace
    /// the current value.
    /// </summary>
    [System.Serializable]
    public class ChangeGameplayObjectRotationToAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;
        [SerializeField]
        public int RotationDegrees;
        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public ChangeGameplayObjectRotationToAction()
        {
        }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Change rotation to: " + this.ActionObject.ID.Name);
                    // Overwrites: an object at 90 with RotationDegrees 45 ends at 45, and repeated
                    // calls keep it there.
                    this.ActionObject.Rotation = RotationDegrees;
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Change rotation to: " + objectInGroup.ID.Name);
                        objectInGroup.Rotation = RotationDegrees;
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Turns off interaction for every object the minigame reports, leaving visibility as it is.
    /// </summary>
    [System.Serializable]
    public class DeactivateAllGameplayObjectsInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public DeactivateAllGameplayObjectsInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            // Minigame is dereferenced in this log line before anything else, so the field must be
            // assigned.
            Debug.Log("ACTION! DeactivateAllGameplayObjectsInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    // Sets the IsActive property directly rather than calling DeactivateObject,
                    // which the single-object actions use.
                    item.IsActive = false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Deactivates one interactive object, or each live member of a named group, through
    /// DeactivateObject.
    /// </summary>
    [System.Serializable]
    public class DeactivateInteractiveObjectAction : GameplayAction
    {
        [SerializeField]
        public InteractiveObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public DeactivateInteractiveObjectAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Deactivate object: " + this.ActionObject.ID.Name);
                    this.ActionObject.DeactivateObject();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Deactivate object: " + objectInGroup.ID.Name);
                        objectInGroup.DeactivateObject();
                    }
                }

            }
            return true;
        }
    }

    /// <summary>
    /// Clears the static UICamera.IsInverseTouchActive flag; the action has no settings.
    /// </summary>
    [System.Serializable]
    public class DeactivateInverseCameraTouches : GameplayAction
    {
        public DeactivateInverseCameraTouches()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! Activate inverse touches on camera");
            // The flag is static, so the change applies to every reader of UICamera until some
            // other code sets it again.
            UICamera.IsInverseTouchActive = false;
            return true;
        }
    }

    /// <summary>
    /// Deactivates one TouchTonnelObject; there is no group mode.
    /// </summary>
    [System.Serializable]
    public class DeactivateTouchTonnel : GameplayAction
    {
        [SerializeField]
        public TouchTonnelObject ActionObject;

        public DeactivateTouchTonnel()
        {
        }

        public override bool Invoke()
        {
            if (ActionObject != null && (!ActionObject.Equals(null)))
            {
                Debug.Log("ACTION! Deactivate object: " + this.ActionObject.ID.Name);
                this.ActionObject.DeactivateObject();
            }

            return true;
        }
    }

    /// <summary>
    /// Clears whatever is currently selected in the inventory singleton; it needs no serialized
    /// target.
    /// </summary>
    [System.Serializable]
    public class DeselectObjectInInventory : GameplayAction
    {
        public DeselectObjectInInventory()
        { 
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! Deselect object in inventory");
            // The selection is read when the action runs, so this deselects whatever the player
            // has picked, and does nothing when nothing is selected.
            InventoryObject selectedInventoryObject = MonoSingleton<Inventory>.Instance.SelectedObject;
            if (selectedInventoryObject != null && (!selectedInventoryObject.Equals(null)))
            {
                selectedInventoryObject.IsSelected = false;
            }
            return true;
        }
    }

    /// <summary>
    /// Swaps the positions of two objects; it is the only action here that reads an argument array
    /// as well as serialized fields.
    /// </summary>
    [System.Serializable]
    public class ExchangePosition : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject1;
        [SerializeField]
        public GameplayObject ActionObject2;

        public ExchangePosition()
        {
        }

        /// <summary>
        /// data supplies the default targets. data[0] and data[1] are cast before the fields are
        /// consulted, so data must hold at least two GameplayObject-or-null entries even when both
        /// fields are set. A set field wins over its data entry: for example, with ActionObject1
        /// set and ActionObject2 empty, ActionObject1 is swapped with data[1].
        /// </summary>
        public override bool Invoke(object[] data)
        {
            GameplayObject actionObj1 = (GameplayObject)data[0];
            GameplayObject actionObj2 = (GameplayObject)data[1];
            if (ActionObject1 != null)
            {
                actionObj1 = ActionObject1;
            }
            if (ActionObject2 != null)
            {
                actionObj2 = ActionObject2;
            }

            // Returns false, and does nothing, if either resolved object is missing or destroyed.
            // This is one of the few actions that reports failure.
            if (actionObj1 == null || actionObj2 == null || actionObj1.Equals(null) || actionObj2.Equals(null))
                return false;

            Debug.Log(string.Format("ACTION! ExchangePosition: {0} <-> {1}", actionObj1.gameObject.name, actionObj2.gameObject.name));
            // The swap is carried out by actionObj1, with actionObj2 passed as the partner.
            actionObj1.ExchangePosition(actionObj2);
            return true;
        }
    }

    /// <summary>
    /// Hides one object, or each live member of a named group, by calling HideObject; activity is
    /// left as it is.
    /// </summary>
    [System.Serializable]
    public class HideAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public HideAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Hide: " + this.ActionObject.ID.Name);
                    this.ActionObject.HideObject();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Hide: " + objectInGroup.ID.Name);
                        objectInGroup.HideObject();
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Sets IsVisible to false on every object the minigame lists. IsActive is not changed, so
    /// hidden objects can still be active.
    /// </summary>
    [System.Serializable]
    public class HideAllGameplayObjectsInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public HideAllGameplayObjectsInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! HideAllGameplayObjectsInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    item.IsVisible = false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Combined hide and deactivate, for one object or a group.
    /// </summary>
    [System.Serializable]
    public class HideAndDeactivateAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public HideAndDeactivateAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Hide & Deactivate: " + this.ActionObject.ID.Name);
                    // Hide comes before deactivate for each target; the group branch uses the same
                    // order.
                    this.ActionObject.HideObject();
                    this.ActionObject.DeactivateObject();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    // These two log lines sit inside the loop, so they are written once per
                    // member, not once per group.
                    Debug.Log("ActionGroup = " + actionGroup);
                    Debug.Log("ActionGroup.count = " + actionGroup.Members.Count);
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Hide & Deactivate: " + objectInGroup.ID.Name);
                        objectInGroup.HideObject();
                        objectInGroup.DeactivateObject();
                    }
                }

            }
            return true;
        }
    }

    /// <summary>
    /// Minigame-wide version of HideAndDeactivateAction, except that it sets the IsVisible and
    /// IsActive properties instead of calling HideObject and DeactivateObject.
    /// </summary>
    [System.Serializable]
    public class HideAndDeactivateAllGameplayObjectsInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public HideAndDeactivateAllGameplayObjectsInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! HideAndDeactivateAllGameplayObjectsInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    item.IsVisible = false;
                    item.IsActive = false;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Hides the mentor through the static MentorController; the action has no fields.
    /// </summary>
    [System.Serializable]
    public class HideMentor : GameplayAction
    {
        public HideMentor()
        { }

        public override bool Invoke()
        {
            Debug.Log("Hide mentor");
            MentorController.HideGameMentor();
            return true;
        }
    }

    /// <summary>
    /// Stops particle emission on an object or on group members. HideImmediatly also wipes
    /// particles that are already on screen.
    /// </summary>
    [System.Serializable]
    public class HideParticle : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public bool HideImmediatly;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public HideParticle()
        { }

        public override bool Invoke()
        {
            // Shared by both branches; holds the ParticleSystem found on the current target.
            ParticleSystem particle = null;
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Hide particle: " + this.ActionObject.ID.Name);
                    particle = this.ActionObject.gameObject.GetComponent<ParticleSystem>();
                    if (particle != null && (!particle.Equals(null)))
                    {
                        // Stop(true) also stops child particle systems. playOnAwake and emission
                        // are then switched off, so the effect does not start again by itself when
                        // the object is woken.
                        particle.Stop(true);
                        particle.playOnAwake = false;
                        particle.enableEmission = false;
                        // Without Clear, particles already emitted live out their lifetime; with
                        // it, they vanish at once.
                        if (HideImmediatly)
                        {
                            particle.Clear();
                        }
                    }
                    else
                    {
                        // A live target without a ParticleSystem makes the action return false. A
                        // missing or destroyed target falls through to the final return true.
                        return false;
                    }
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                // Starts true and is cleared by any live member without a ParticleSystem, while
                // the loop still handles the remaining members. Example: with three members and
                // one lacking particles, two are stopped and Invoke returns false. An empty group
                // returns true.
                bool allHidden = true;
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Hide particle: " + objectInGroup.ID.Name);
                        particle = objectInGroup.gameObject.GetComponent<ParticleSystem>();
                        if (particle != null && (!particle.Equals(null)))
                        {
                            particle.Stop(true);
                            particle.playOnAwake = false;
                            particle.enableEmission = false;
                            if (HideImmediatly)
                            {
                                particle.Clear();
                            }
                        }
                        else
                        {
                            allHidden = false;
                        }
                    }
                }
                return allHidden;
            }
            return true;
        }
    }

    /// <summary>
    /// Finishes the current level and moves on. It can show the rate window first, then loads a
    /// named scene, the next level or the win-game screen.
    /// </summary>
    [System.Serializable]
    public class LoadLevelAction : GameplayAction
    {
        [SerializeField]
        public string LevelName;

        /// <summary>
        /// Loading screen instance created by BaseLevelLoading. FailHandler and LockPackHandler
        /// hide it and rely on it already being set.
        /// </summary>
        private GameObject loadScreenPrefab;

        public LoadLevelAction()
        {
        }

        public override bool Invoke()
        {
            // WinLevel runs first on every path, before any rating prompt or scene load.
            MonoSingleton<GameManager>.Instance.LevelHelper.WinLevel();
            // The rate window needs both the NeedRate flag and a menu controller. Without a
            // controller, loading starts directly.
            if (MonoSingleton<GameManager>.Instance.NeedRate && MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                // NeedRate is already known to be true here, so only the secret-room check
                // matters. Secret rooms do not record the current level as the last rated one.
                if (!MonoSingleton<GameManager>.Instance.IsSecretRoom && MonoSingleton<GameManager>.Instance.NeedRate)
                {
                    EscapeEngine.UILogic.UIGamePlayPanelControllerWithRate.LastRatedLevel = MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex;
                }
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Rate] = "RateMeInScene";
                // BaseLevelLoading is passed as a callback, so loading starts only when the rate
                // window calls it back. Invoke itself returns true straight away.
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenRateMeWindow(BaseLevelLoading);
            }
            else
            {
                BaseLevelLoading();
            }
            return true;
        }

        /// <summary>
        /// Creates the loading screen, then resolves LevelName. Two bracketed values are commands;
        /// any other value is a scene name looked up in the pack configuration.
        /// </summary>
        private void BaseLevelLoading()
        {
            // The alert prefab is loaded from Resources and turned into a loading screen by adding
            // LoadingScreenController and setting the loading state. This happens before the name
            // check, so every path below can hide it.
            loadScreenPrefab = UnityEngine.Object.Instantiate(Resources.Load(GameConstants.AlertPrefabName, typeof(GameObject))) as GameObject;
            loadScreenPrefab.AddComponent<LoadingScreenController>();
            loadScreenPrefab.GetComponent<EscapeEngine.UILogic.AlertUIController>().SetAlertState(EscapeEngine.UILogic.UIMiniMenuState.state_Loading);

            // Ordinal, case-sensitive comparison against the command names.
            if (LevelName.Equals("[Win all Game]"))
            {
                WinGameHandler();
                return;
            }
            else if (LevelName.Equals("[Next Level]"))
            {
                // The level helper chooses the next level and receives the three handlers plus the
                // loading screen, so it can end on the win screen, the locked-pack menu or the
                // start menu.
                MonoSingleton<GameManager>.Instance.LevelHelper.LoadNextLevel(WinGameHandler, LockPackHandler, FailHandler, loadScreenPrefab);
                return;
            }

            // Scene name maps to a full index, the full index to a pack index, and then to a level
            // index within that pack. The pack must be open before the level state is even read.
            var fullLevelIndex = MonoSingleton<PackConfigManager>.Instance.GetFullIndexBySceneName(LevelName);
            var packIndex = MonoSingleton<PackConfigManager>.Instance.GetPackIndexByFullIndex(fullLevelIndex);
            if (!MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(packIndex).IsPackOpen)
            {
                LockPackHandler();
                return;
            }
            var levelConfig = MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(packIndex).GetLevelByIndex(MonoSingleton<PackConfigManager>.Instance.GetLevelIndexByFullIndex(fullLevelIndex));
            // Only completed or open levels are loaded; any other state goes back to the start
            // menu through FailHandler.
            if (levelConfig.CurrentLevelState == LevelState.Level_Complete ||
                            levelConfig.CurrentLevelState == LevelState.Level_Open)
            {
                // The loading screen is made visible just before the scene change is requested.
                loadScreenPrefab.SetActive(true);
                Application.LoadLevel(LevelName);
            }
            else
            {
                FailHandler();
            }
        }

        /// <summary>
        /// Used when the target level is not playable: hides the loading screen and returns to the
        /// start menu scene.
        /// </summary>
        private void FailHandler()
        {
            loadScreenPrefab.SetActive(false);
            Application.LoadLevel("StartMenu");
        }

        /// <summary>
        /// Hides the loading screen if there is one, then shows the win-game menu. Without a menu
        /// controller, it goes to the start menu instead.
        /// </summary>
        private void WinGameHandler()
        {
            if (loadScreenPrefab != null)
            {
                loadScreenPrefab.SetActive(false);
            }
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("WinGameMenu", false);
            }
            else
            {
                Application.LoadLevel("StartMenu");
            }
        }

        /// <summary>
        /// Used when the target level's pack is closed, with the same start-menu fallback when
        /// there is no menu controller.
        /// </summary>
        private void LockPackHandler()
        {
            loadScreenPrefab.SetActive(false);
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.OpenMenu("LockNextLevelMenu", false);
            }
            else
            {
                Application.LoadLevel("StartMenu");
            }
        }
    }

    /// <summary>
    /// Toggles every animation state on the object between paused and running.
    /// </summary>
    [System.Serializable]
    public class PauseResumeAnimationAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        public PauseResumeAnimationAction()
        {
        }

        public override bool Invoke()
        {
            // A missing object, or one whose HasAnimationComponent flag is false, counts as
            // success with nothing done.
            if (ActionObject == null || ActionObject.Equals(null) || !ActionObject.HasAnimationComponent)
            {
                return true;
            }
            
            Animation animation = ActionObject.GetComponent<Animation>();
            Debug.Log(string.Format("ACTION! PauseResumeAnimationAction: {0} : {1}", ActionObject.ID.Name, animation.clip == null ? "" : animation.clip.name));
            foreach (AnimationState animationState in animation)
            {
                // Flips each state's enabled flag on its own. Calling twice restores the original
                // mix, and a state that was already disabled becomes enabled on the first call.
                animationState.enabled = !animationState.enabled;
            }
            return true;
        }
    }

    /// <summary>
    /// Minigame-wide animation toggle, using the same per-state flip as PauseResumeAnimationAction.
    /// </summary>
    [System.Serializable]
    public class PauseResumeAnimationInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public PauseResumeAnimationInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! PauseResumeAnimationInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    // Objects without the HasAnimationComponent flag are skipped rather than
                    // failing the action.
                    if (item.HasAnimationComponent)
                    {
                        Animation animation = item.GetComponent<Animation>();
                        foreach (AnimationState animationState in animation)
                        {
                            animationState.enabled = !animationState.enabled;
                        }
                    }
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Puts AnimationClip on the object's Animation component, copies the notify flags onto the
    /// object and plays the clip.
    /// </summary>
    [System.Serializable]
    public class PlayAnimationAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;
        [SerializeField]
        public AnimationClip AnimationClip;

        /// <summary>
        /// The three notify flags are copied onto the target on every run, overwriting whatever an
        /// earlier animation action set. By default only the end frame is notified.
        /// </summary>
        [SerializeField]
        public bool AnimationNotifyEveryFrame = false;
        [SerializeField]
        public bool AnimationNotifyOnBeginFrame = false;
        [SerializeField]
        public bool AnimationNotifyOnEndFrame = true;

        public PlayAnimationAction()
        {
        }

        public override bool Invoke()
        {
            if (ActionObject == null || ActionObject.Equals(null))
            {
                return true;
            }

            // AnimationClip is used by name from here on, so it must be assigned whenever the
            // target exists.
            Debug.Log(string.Format("ACTION! PlayAnimationAction: {0} : {1}", ActionObject.ID.Name, AnimationClip.name));
            // The flag is set to true before GetComponent<Animation>(), which must return a
            // component for the lines below.
            if(!ActionObject.HasAnimationComponent)
            {
                ActionObject.HasAnimationComponent = true;
            }
            Animation animation = ActionObject.GetComponent<Animation>();            
            animation.clip = AnimationClip;
            // The clip is registered under its own name so that Play with that name finds it; it
            // is also made the default clip.
            animation.AddClip(AnimationClip, AnimationClip.name);
            ActionObject.AnimationNotifyEveryFrame = AnimationNotifyEveryFrame;
            ActionObject.AnimationNotifyOnBeginFrame = AnimationNotifyOnBeginFrame;
            ActionObject.AnimationNotifyOnEndFrame = AnimationNotifyOnEndFrame;

            animation.Play(AnimationClip.name);
            return true;
        }
    }
    
	/// <summary>
	/// Plays a sound by name through the game manager's audio manager; there is no target object.
	/// </summary>
	[System.Serializable]
    public class PlaySoundAction : GameplayAction
    {
		[SerializeField]
		public string audioName;

		public PlaySoundAction()
		{
		}

		public override bool Invoke()
		{
			Debug.Log("ACTION! PlaySoundAction: " + audioName);
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound(audioName);
			return true;
		}
    }

    /// <summary>
    /// Calls Remove on one interactive object, or on each live member of a named group.
    /// </summary>
    [System.Serializable]
    public class RemoveAction : GameplayAction
    {
        [SerializeField]
        public InteractiveObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public RemoveAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Remove: " + this.ActionObject.ID.Name);
                    this.ActionObject.Remove();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Remove: " + objectInGroup.ID.Name);
                        objectInGroup.Remove();
                    }
                }

            }
            return true;
        }
    }

    /// <summary>
    /// Marks one inventory object as selected through its IsSelected flag; this action does not
    /// clear any other selection.
    /// </summary>
    [System.Serializable]
    public class SelectObjectInInventory : GameplayAction
    {
        [SerializeField]
        public InventoryObject ActionObject;

        public SelectObjectInInventory()
        { 
        }

        public override bool Invoke()
        {
            if (ActionObject != null && (!ActionObject.Equals(null)))
            {
                Debug.Log("ACTION! Select object in inventory: " + this.ActionObject.ID.Name);
                ActionObject.IsSelected = true;
            }

            return true;
        }
    }

    /// <summary>
    /// Calls ShowObject on one object or on each live group member; activity is left as it is.
    /// </summary>
    [System.Serializable]
    public class ShowAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public ShowAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Show: " + this.ActionObject.ID.Name);
                    this.ActionObject.ShowObject();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Show: " + objectInGroup.ID.Name);
                        objectInGroup.ShowObject();
                    }
                }

            }

            return true;
        }
    }

    /// <summary>
    /// Sets IsVisible to true on every object the minigame lists, without changing IsActive.
    /// </summary>
    [System.Serializable]
    public class ShowAllGameplayObjectsInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public ShowAllGameplayObjectsInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! ShowAllGameplayObjectsInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    item.IsVisible = true;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Shows and then activates each target, the reverse of the order used by
    /// HideAndDeactivateAction.
    /// </summary>
    [System.Serializable]
    public class ShowAndActivateAction : GameplayAction
    {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;
        [SerializeField]
        public string GroupName;
        [SerializeField]
        public GroupManager LevelGroupManager;

        public ShowAndActivateAction()
        { }

        public override bool Invoke()
        {
            if (!IsGroupAction)
            {
                if (ActionObject != null && (!ActionObject.Equals(null)))
                {
                    Debug.Log("ACTION! Show & Activate: " + this.ActionObject.ID.Name);
                    this.ActionObject.ShowObject();
                    this.ActionObject.ActivateObject();
                }
            }
            else
            {
                Group actionGroup = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < actionGroup.Members.Count; i++)
                {
                    GameplayObject objectInGroup = actionGroup.Members[i];
                    if (objectInGroup != null && (!objectInGroup.Equals(null)))
                    {
                        Debug.Log("ACTION! Show & Activate: " + objectInGroup.ID.Name);
                        objectInGroup.ShowObject();
                        objectInGroup.ActivateObject();
                    }
                }

            }
            return true;
        }
    }

    /// <summary>
    /// Sets IsVisible and IsActive to true on every object in the minigame, directly through the
    /// properties.
    /// </summary>
    [System.Serializable]
    public class ShowAndActivateAllGameplayObjectsInMinigameAction : GameplayAction
    {
        [SerializeField]
        public Minigame.Minigame Minigame;

        public ShowAndActivateAllGameplayObjectsInMinigameAction()
        {
        }

        public override bool Invoke()
        {
            Debug.Log("ACTION! ShowAndActivateAllGameplayObjectsInMinigameAction: " + this.Minigame.ID.Name);
            List<GameplayObject> allObjects = Minigame.GetGameplayObjects();
            foreach (GameplayObject item in allObjects)
            {
                if (item != null && (!item.Equals(null)))
                {
                    item.IsVisible = true;
                    item.IsActive = true;
                }
            }
            return true;
        }
    }

    /// <summary>
    /// Shows the left-hand mentor with the given instruction text; MessageText is passed on
    /// unchanged.
    /// </summary>
    [System.Serializable]
    public class ShowLeftMentor : GameplayAction
    {
        [SerializeField]
        public string MessageText;

        public ShowLeftMentor()
        { }

        public override bool Invoke()
        {
            Debug.Log("Show left mentor");
            // The mentor is shown before the text is set. ShowMentor follows the same order with
            // the right-hand mentor.
            MentorController.ShowLeftMentor();
            MentorController.ShowInstruction(MessageText);
            return true;
        }
    }

    /// <summary>
    /// Right-hand counterpart of ShowLeftMentor.
    /// </summary>
    [System.Serializable]
    public class ShowMentor : GameplayAction
    {
        [SerializeField]
        public string MessageText;

        public ShowMentor()
        { }

        public override bool Invoke()
        {
            Debug.Log("Show mentor");
            MentorController.ShowRightMentor();
            MentorController.ShowInstruction(MessageText);
            return true;
        }
    }     
}
