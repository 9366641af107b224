/*
 * Handles the in-game options menu buttons. The bonus, more games, how-to-play and walkthrough
 * buttons play the tap sound and record this menu's name in the GameManager's lastTransition table
 * under their transition type. They then ask the GameMenuController for an in-scene transition
 * when one exists, or load the target scene directly when it doesn't. The sound and music buttons
 * flip the AudioManager's mute flags and raise events, so the caption label controllers refresh.
 * On Android the hardware back key runs the same path as the back button.
 */
using EscapeEngine.UILogic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class GameplayOptionsMenuController : MonoBehaviour
    {
        /// <summary>
        /// Raised after MuteMusic has been flipped, so subscribers read the new value; it is null
        /// with no subscribers, hence the null checks before raising.
        /// </summary>
        public event System.Action eventOnMusicChange;
        public event System.Action eventOnSoundChange;

        // Use this for initialization
        void Start()
        {
            // The bonus-transition entry is only written when a GameMenuController exists;
            // otherwise the table keeps whatever it held.
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
            }
        }

        // Update is called once per frame
        void Update()
        {
            // Escape is the Android back key; the platform check keeps the key from acting on
            // other platforms, such as in the editor.
            if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
            {
                OnButtonBackClick();
            }
        }

        public void OnButtonBackClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            // With a GameMenuController the menu is closed in place; without one, the scene of the
            // current level from PackConfigManager is loaded again.
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.GameMenuController.CloseMenu();
            }
            else
            {
                Application.LoadLevel(MonoSingleton<PackConfigManager>.Instance.GetActualLevel().LevelSceneName);
            }
        }

        public void OnBonusButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            // Both branches record this menu as the origin of the bonus transition before leaving;
            // only the route differs, an in-scene transition versus a full scene load.
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("BonusMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "GameplayOptionsMenu";
                Application.LoadLevel("BonusMenu");
            }
        }

        public void OnMoreGamesButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "GameplayOptionsMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("MoreGamesMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "GameplayOptionsMenu";
                Application.LoadLevel("MoreGamesMenu");
            }
        }

        public void OnHowToPlayButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "GameplayOptionsMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("HowToPlayMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_HowToPlay] = "GameplayOptionsMenu";
                Application.LoadLevel("HowToPlayMenu");
            }
        }

        public void OnWalkthroughsButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "GameplayOptionsMenu";
                MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("WalkthroughsMenu");
            }
            else
            {
                MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs] = "GameplayOptionsMenu";
                Application.LoadLevel("WalkthroughsMenu");
            }
        }

        public void OnSoundButtonClick()
        {
            AudioManager audioManager = MonoSingleton<GameManager>.Instance.AudioManager;
            // The flag is flipped before the event is raised because the label handler reads
            // MuteSFX and would otherwise show the old caption.
            audioManager.MuteSFX = !audioManager.MuteSFX;
            if (eventOnSoundChange != null)
            {
                eventOnSoundChange();
            }
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
        }

        public void OnMusicButtonClick()
        {
            AudioManager audioManager = MonoSingleton<GameManager>.Instance.AudioManager;
            audioManager.MuteMusic = !audioManager.MuteMusic;
            if(eventOnMusicChange != null)
            {
                eventOnMusicChange();
            }
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
        }

        public void OnMenuButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            // Loads the start menu scene directly, whether or not a GameMenuController exists, and
            // records no transition.
            Application.LoadLevel("StartMenu");
        }

        public void OnSelectLevelButtonClick()
        {
            MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
            Application.LoadLevel("SelectLevelMenu");
        }
    }
} 
