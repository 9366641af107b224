/*
 * Runs the level selection screen. A prefab strip controller shows a window of levels, and the
 * left and right buttons shift it by one and hide themselves at the ends. Other buttons load the
 * start, bonus and more-games menus, or the secret room, storing SelectLevelMenu as the return
 * target where needed. The secret room opens only once the item is collected; otherwise the item
 * status screen is shown.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic
{
	public class SelectLevelMenuController : MonoBehaviour 
	{
		public SelectLevelPrefabsController levelUIController;
		
		public GameObject leftButton;
		
		public GameObject rightButton;
		
		void Start()
		{	
			// Runs the strip's Start before CheckButtons reads StartPrefabIndex.
			levelUIController.Start();
			
			CheckButtons();


			// Set on entry so the bonus menu returns to StartMenu, unless the bonus button here
			// overwrites it with SelectLevelMenu.
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
		}

		private void CheckButtons()
		{
			if (levelUIController.StartPrefabIndex == 0)
			{
				leftButton.SetActive(false);
			}
			else
			{
				leftButton.SetActive(true);
			}
			// The right button hides once the index reaches the level count minus 3. For example,
			// with 10 levels it hides from index 7 upward, so shifting right stops there.
			if (levelUIController.StartPrefabIndex >= PackConfigManager.Instance.GetFullLevelList().Count - 3)
			{
				rightButton.SetActive(false);
			}
			else
			{
				rightButton.SetActive(true);
			}
		}
		
		
		void Update()
		{
			if (Application.platform == RuntimePlatform.Android)
			{
				if(Input.GetKeyDown(KeyCode.Escape))
				{
					OnBackButtonClick();
				}
			}
		}
		
		public void OnBackButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			Application.LoadLevel("StartMenu");
		}

		public void OnBonusMenuClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "SelectLevelMenu";
			Application.LoadLevel("BonusMenu");
		}
		
		public void OnSecretRoomButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (GameManager.Instance.IsItemCollected)
			{
				// Spawns the alert prefab from Resources in its loading state and sets
				// IsSecretRoom before loading the scene. HelpMenuController reads that flag to
				// choose the secret-room video index.
				GameObject alert = Instantiate(Resources.Load(GameConstants.AlertPrefabName, typeof(GameObject))) as GameObject;
				alert.AddComponent<LoadingScreenController>();
				alert.GetComponent<AlertUIController>().SetAlertState(UIMiniMenuState.state_Loading);
				GameManager.Instance.IsSecretRoom = true;
				Application.LoadLevel("SecretRoom");
			}
			else
			{
				GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom] = "SelectLevelMenu";
				Application.LoadLevel("ItemCollectionStatus");
			}
		}
		
		public void OnMoreGamesButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			GameManager.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid] = "SelectLevelMenu";
			Application.LoadLevel("MoreGamesMenu");
		}

		public void OnLeftButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (levelUIController != null)
			{
				levelUIController.MovePrefabsToSide(levelUIController.StartPrefabIndex - 1, false);
				CheckButtons();
			}
		}
		
		public void OnRightButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			if (levelUIController != null)
			{
				levelUIController.MovePrefabsToSide(levelUIController.StartPrefabIndex + 1, true);
				CheckButtons();
			}
		}

		public void OnFacebookButtonClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
		}
	}
}
