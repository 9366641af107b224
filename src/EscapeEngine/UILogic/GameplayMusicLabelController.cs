/*
 * Keeps a label's text in step with the music mute flag, showing the localized on or off caption
 * at start and again each time the options menu raises its music change event.
 */
using UnityEngine;
using EscapeEngine.UILogic;

namespace EscapeEngine.UILogic
{
    public class GameplayMusicLabelController : MonoBehaviour
    {
        [SerializeField]
        private GameplayOptionsMenuController optMenuController;

    	// Use this for initialization
    	void Start ()
        {
            optMenuController.eventOnMusicChange += CheckMusicCaption;
            CheckMusicCaption();
    	}

        void OnDestroy()
        {
            // Unsubscribing here stops the menu's event from calling into this destroyed
            // component.
            optMenuController.eventOnMusicChange -= CheckMusicCaption;
        }

        void CheckMusicCaption()
        {
            if(MonoSingleton<GameManager>.Instance.AudioManager.MuteMusic)
            {
                GetComponent<UILabel>().text = Localization.Get("music_off");
            }
            else
            {
                GetComponent<UILabel>().text = Localization.Get("music_on");
            }
        }
    }
}
