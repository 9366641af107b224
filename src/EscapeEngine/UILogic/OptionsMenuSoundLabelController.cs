/*
 * Keeps this object's UILabel showing the sound_fx_on or sound_fx_off text. It is set once in
 * Start and again on each sound change event from the options menu, and the handler is removed in
 * OnDestroy, so optMenuController must be assigned.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class OptionsMenuSoundLabelController : MonoBehaviour {
		[SerializeField]
		private OptionsMenuController optMenuController;

		void Start()
		{
			optMenuController.eventOnSoundChange += CheckSoundCaption;

			CheckSoundCaption();
		}
		
		private void OnDestroy()
		{
			optMenuController.eventOnSoundChange -= CheckSoundCaption;
		}
		
		private void CheckSoundCaption()
		{
			if (GameManager.Instance.AudioManager.MuteSFX)
			{
				gameObject.GetComponent<UILabel>().text = Localization.Get("sound_fx_off");
			}
			else
			{
				gameObject.GetComponent<UILabel>().text = Localization.Get("sound_fx_on");
			}
		}
	}
}
