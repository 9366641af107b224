/*
 * Keeps a label's text in step with the sound effects mute flag, showing the localized on or off
 * caption at start and again each time the options menu raises its sound change event.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class GameplaySoundLabelController : MonoBehaviour
    {
        [SerializeField]
        private GameplayOptionsMenuController optMenuController;

        // Use this for initialization
        void Start()
        {
            optMenuController.eventOnSoundChange += CheckSoundCaption;
            CheckSoundCaption();
        }

        void OnDestroy()
        {
            // Unsubscribing here stops the menu's event from calling into this destroyed
            // component.
            optMenuController.eventOnSoundChange -= CheckSoundCaption;
        }

        void CheckSoundCaption()
        {
            if (MonoSingleton<GameManager>.Instance.AudioManager.MuteSFX)
            {
                GetComponent<UILabel>().text = Localization.Get("sound_fx_off");
            }
            else
            {
                GetComponent<UILabel>().text = Localization.Get("sound_fx_on");
            }
        }
    }
}
