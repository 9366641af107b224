/*
 * Sets up the start screen and sends the player on to other scenes. On load it clears the pack and
 * level indices, switches the game to the main-menu transition state and records this scene as
 * where the bonus menu returns to. Each button handler plays the tap sound and then loads its
 * scene, and on Android the Escape key quits.
 */
using EscapeEngine.UILogic.UIManagers;
using UnityEngine;

namespace EscapeEngine.UILogic 
{
	public class StartMenuController : MonoBehaviour
	{	
		private void Start()
		{
			// Both indices are set to -1 so that no earlier pack or level choice carries into this
			// menu.
			MonoSingleton<PackConfigManager>.Instance.ActualPackIndex = -1;
			MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex = -1;
			MonoSingleton<GameManager>.Instance.SwitchToGameTransitionState(GameTransitionState.MainMenu);
			MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
		}
	
		void Update ()
		{
    		if( Application.platform == RuntimePlatform.Android &&
        		Input.GetKeyDown(KeyCode.Escape)) 
    		{
        		Application.Quit();
    		}
		}
		
		public void OnPlayButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// The scan runs from the last pack down, so the highest-indexed open pack is chosen.
			// For example, with packs 0 and 1 open and pack 2 closed, index 1 is used. If no pack
			// is open, ActualPackIndex keeps its previous value.
			for (int i = MonoSingleton<PackConfigManager>.Instance.GetPacksCount() - 1; i >= 0; --i)
			{
				if (MonoSingleton<PackConfigManager>.Instance.GetPackByIndex(i).IsPackOpen)
				{
					MonoSingleton<PackConfigManager>.Instance.ActualPackIndex = i;
					break;
				}
			}
			Application.LoadLevel("SelectLevelMenu");
		}
		
		public void OnBonusButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			// Stores this scene as the bonus menu's return target before leaving.
			MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "StartMenu";
			Application.LoadLevel("BonusMenu");
		}
		
		public void OnMoreGamesButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			MonoSingleton<GameManager>.Instance.lastTransition[TransitionMenuType.transition_MoreGamesAndroid]
				= "StartMenu";
			Application.LoadLevel("MoreGamesMenu");
		}
		
		public void OnOptionsButtonClick()
		{
			MonoSingleton<GameManager>.Instance.AudioManager.PlaySound("Tap the screen");
			Application.LoadLevel("OptionsMenu");			
		}
		
	}
}
