/*
 * Each time the panel is enabled, it shows a localized message about unlocking a bonus pack. Its
 * buttons load the bonus menu, or the level selection menu on skip or Android back.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class LockNextLevelMenuController : MonoBehaviour 
	{
		[SerializeField]
		private UILabel mainText;

		private void OnEnable()
		{
			if(mainText == null)
			{
				return;
			}


			// Checks pack 1, then pack 2, and the first closed pack picks the text. If both are
			// open, the pack-3 text is used.
			if(!PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen)
			{
				mainText.text = Localization.Get("mentor_bonus_pack1_text");
			}
			else if(!PackConfigManager.Instance.GetPackByIndex(2).IsPackOpen)
			{
				mainText.text = Localization.Get("mentor_bonus_pack2_text");
			}
			else
			{
				mainText.text = Localization.Get("mentor_bonus_pack3_text");
			}
		}

		void Update()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					OnSkipButtonClick();
				}
			}
		}

		public void OnContinueButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			Application.LoadLevel("BonusMenu");
		}
	
		public void OnSkipButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			Application.LoadLevel("SelectLevelMenu");
		}
	}
}
