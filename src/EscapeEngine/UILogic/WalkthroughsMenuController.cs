/*
 * Runs the walkthrough browsing screen. The arrow buttons ask the prefab controller to shift its
 * window of level cards by one, then refresh which arrows are visible. The other buttons leave for
 * the bonus, more-games or previous screen. Navigation goes through the GameManager's
 * GameMenuController when one exists and through a direct scene load otherwise. Back and the
 * Android Escape key return to the scene name stored under the walkthroughs transition key.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsMenuController : MonoBehaviour 
	{
		public WalkthroughsPrefabsController walkUIController;
		public GameObject leftButton;
		public GameObject rightButton;
		
		// Use this for initialization
		void Start () 
		{
			// The prefab controller's Start is called directly so its start index is set before
			// CheckButtons reads it. Its wasInit flag turns Unity's own later call into a no-op.
			walkUIController.Start();
			CheckButtons();
		}
		
		/// <summary>
		/// Hides the left arrow at index 0 and the right arrow at the last allowed start index.
		/// </summary>
		private void CheckButtons()
		{
			if (walkUIController.StartPrefabIndex == 0)
			{
				leftButton.SetActive(false);
			}
			else
			{
				leftButton.SetActive(true);
			}
			// The limit is level count minus 3, plus 1. With 10 levels the right arrow hides at
			// index 8, where the cards show levels 8 and 9 and index 10, the secret-room slot. The
			// 3 matches activePrefabsCount in the prefab controller.
			int maxStartPrefabIndex = MonoSingleton<PackConfigManager>.Instance.GetFullLevelList().Count - 3;
			maxStartPrefabIndex++;
			if (walkUIController.StartPrefabIndex >= maxStartPrefabIndex)
			{
				rightButton.SetActive(false);
			}
			else
			{
				rightButton.SetActive(true);
			}
		}
	
		void Update () 
		{
    		if( Application.platform == RuntimePlatform.Android &&
        		Input.GetKeyDown(KeyCode.Escape)) 
    		{
        		OnBackButtonClick();
    		}
		}
		
		/// <summary>
		/// The target is the scene name stored by whichever screen opened this one.
		/// </summary>
		public void OnBackButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition(
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs]);
			}
			else
			{
				Application.LoadLevel(
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Walkthroughs]);
			}
		}
		
		
		public void OnBonusMenuClick()
		{		
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("BonusMenu");
			}
			else
			{
				Application.LoadLevel("BonusMenu");
			}
		}
		
		public void OnMoreGamesClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (MonoSingleton<GameManager>.Instance.GameMenuController != null)
			{
				// Both branches record this scene as the return target for the more-games screen
				// before leaving.
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]
					= "WalkthroughsMenu";
				MonoSingleton<GameManager>.Instance.GameMenuController.MakeTransition("MoreGamesMenu");
			}
			else
			{
				MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]
					= "WalkthroughsMenu";
				Application.LoadLevel("MoreGamesMenu");
			}
		}
		
		public void OnLeftButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (walkUIController != null)
			{
				// MovePrefabsToSide updates the start index at once, even when it animates, so
				// CheckButtons sees the new position right away. A move that is refused leaves the
				// index unchanged, so the arrows stay consistent.
				walkUIController.MovePrefabsToSide(walkUIController.StartPrefabIndex - 1, false);
				CheckButtons();
			}
		}
		
		public void OnRightButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			if (walkUIController != null)
			{
				// A true flag slides the cards leftward, which brings the next level in from the
				// right.
				walkUIController.MovePrefabsToSide(walkUIController.StartPrefabIndex + 1, true);
				CheckButtons();
			}
		}
		
		public void OnFacebookButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
		}
	}
}
