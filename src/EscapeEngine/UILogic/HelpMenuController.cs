/*
 * Drives the help menu. The watch button checks for internet, then opens the video menu with
 * HelpMenu recorded as its return target, or shows an internet-error alert when there is no
 * connection. The later button and Android's back key close the in-game menu, or reload the
 * current level's scene when there is no menu controller. The YouTube playback event stays
 * subscribed for the component's lifetime and only logs when playback stops.
 */
using UnityEngine;
using Boomlagoon.JSON;

namespace EscapeEngine.UILogic
{
	public class HelpMenuController : MonoBehaviour 
	{
		[SerializeField]
		private AlertUIController alert;
		
		void Start ()
		{
			FBG.FBG_YouTube.VideoPlaybackEvent += VideoStoppedPlaying;
		}
		
		void Update()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					OnLaterButtonClick();
				}
			}
		}
		
		public void OnWatchButtonClick()
		{
			GameManager.Instance.IsInternetAvailable(StartWatchVideo, NotInternet);
		}
		
		private void StartWatchVideo()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			// Outside the secret room, the video index is the full index of the current pack and
			// level. In the secret room it is the total count of all levels instead.
			if(!GameManager.Instance.IsSecretRoom)
			{
				GameManager.Instance.CurrentVideoIndex = PackConfigManager.Instance.GetFullIndex(PackConfigManager.Instance.ActualPackIndex, PackConfigManager.Instance.ActualLevelIndex);
			}
			else
			{
				GameManager.Instance.CurrentVideoIndex = PackConfigManager.Instance.GetFullLevelList().Count;
			}
			// Both branches store HelpMenu as the return target before switching, so the video
			// menu can come back here.
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "HelpMenu";
				GameManager.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "HelpMenu";
				Application.LoadLevel("WatchVideoMenu");
			}
		}

		private void NotInternet()
		{
			if(alert != null)
			{
				alert.SetAlertState(UIMiniMenuState.state_InternetError);
			}
		}
		
		public void OnLaterButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.GameMenuController.CloseMenu();
			}
			else
			{
				Application.LoadLevel(PackConfigManager.Instance.GetActualLevel().LevelSceneName);
			}
		}
		
		private void WatchVideo()
		{
			GameManager.Instance.PlayVideoWithParameters(0, true, true);
		}
		
		void VideoStoppedPlaying(JSONObject result)
		{
			Debug.Log("Video is stopped");
		}
		
		void OnDestroy()
		{
			FBG.FBG_YouTube.VideoPlaybackEvent -= VideoStoppedPlaying;
		}
	}
}
