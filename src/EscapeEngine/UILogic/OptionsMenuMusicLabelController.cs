/*
 * Keeps this object's UILabel showing the music_on or music_off text. It is set once in Start and
 * again on each music change event from the options menu, and the handler is removed in OnDestroy,
 * so optMenuController must be assigned.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class OptionsMenuMusicLabelController : MonoBehaviour {
		[SerializeField]
		private OptionsMenuController optMenuController;

		void Start()
		{
			optMenuController.eventOnMusicChange += CheckMusicCaption;
			
			CheckMusicCaption();
		}

		private void OnDestroy()
		{
			optMenuController.eventOnMusicChange -= CheckMusicCaption;
		}

		private void CheckMusicCaption()
		{
			if (GameManager.Instance.AudioManager.MuteMusic)
			{
				gameObject.GetComponent<UILabel>().text = Localization.Get("music_off");
			}
			else
			{
				gameObject.GetComponent<UILabel>().text = Localization.Get("music_on");
			}
		}
	}
}
