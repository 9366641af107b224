/*
 * Handles the rate screen. The rate button checks for internet, then opens the URL from
 * RateMeSettings and sets UIGamePlayPanelControllerWithRate.WasRate, or shows an internet-error
 * alert when there is no connection. Skip, by button or Android back, leaves through the stored
 * rate return target.
 */
using UnityEngine;
using EscapeEngine;
using System;

namespace EscapeEngine.UILogic
{
	public class RateMenuController : MonoBehaviour 
	{
		[SerializeField]
		private AlertUIController alert;

		private bool isMusic;
		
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

		private void OnApplicationPause(bool isPause)
		{

		}
		
		void OnApplicationFocus(bool isFocus)
		{

		}
		
		public void OnRateButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen"); 
			GameManager.Instance.IsInternetAvailable(StartRate, NotInternet);
		}

		private void StartRate()
		{
			Application.OpenURL(SettingsSystem.ApplicationSettings.Get<RateMeSettings>().URL);
			UIGamePlayPanelControllerWithRate.WasRate = true;
		}

		private void NotInternet()
		{
			if(alert != null)
			{
				alert.SetAlertState(UIMiniMenuState.state_InternetError);
			}
		}

		public void OnSkipButtonClick()
		{
			DestroyRateMeObject();
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (GameManager.Instance.GameMenuController != null)
			{
				// With an in-game menu controller, the stored return target picks the exit. The
				// close-action constant closes the menu, RateMeInScene closes only the rate menu,
				// and any other value is treated as a menu name to transition to. Without a
				// controller, the value is loaded as a scene.
				if (GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate].Equals(GameConstants.RateMeCloseAction))
				{
					GameManager.Instance.GameMenuController.CloseMenu();
				}
				else if(GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate].Equals("RateMeInScene"))
				{
					GameManager.Instance.GameMenuController.CloseRateMeMenu();
				}
				else
				{
					GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate]);
				}
			}
			else
			{
				Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate]);
			}
		}
		
		void OnDestroy()
		{
		}

		void DestroyRateMeObject()
		{
		}
	}
}
