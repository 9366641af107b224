/*
 * Walkthrough list button that opens the video menu for the level at CurrentLevelIndex when that
 * level is open or complete. The index one past the last level is an extra entry. It opens only
 * once the collectible item is collected or bought. Before switching, the button stores the
 * walkthroughs menu as the video menu's back target.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class WalkthroughsUIClickController : MonoBehaviour
	{
		public int CurrentLevelIndex { get; set; }

		protected virtual void OnClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			// E.g. with 20 levels, index 20 is the extra entry and is checked against
			// IsItemCollected instead of a level state.
			if (CurrentLevelIndex == PackConfigManager.Instance.GetFullLevelList().Count)
			{
				if (!GameManager.Instance.IsItemCollected)
				{
					return;
				}
			}
			else
			{
				LevelState state = PackConfigManager.Instance.GetFullLevelList()[CurrentLevelIndex].CurrentLevelState;
				if (state != LevelState.Level_Open && state != LevelState.Level_Complete)
				{
					return;
				}
			}
			GameManager.Instance.CurrentVideoIndex = CurrentLevelIndex;
			GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo] = "WalkthroughsMenu";
			if (GameManager.Instance.GameMenuController != null)
			{
				GameManager.Instance.GameMenuController.MakeTransition("WatchVideoMenu");
			}
			else
			{
				Application.LoadLevel("WatchVideoMenu");
			}
		}
	}
}
