/*
 * Level list button. It plays the tap sound, and if the level at CurrentLevelIndex in the full
 * list is open or complete, it makes that level the actual pack and level. It then clears the
 * secret-room flag and loads the level's scene.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class LevelUIClickController : WalkthroughsUIClickController
	{
		protected override void OnClick()
		{
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");
			GameLevel gameLevel = PackConfigManager.Instance.GetFullLevelList()[CurrentLevelIndex];
			if (gameLevel.CurrentLevelState == LevelState.Level_Open || gameLevel.CurrentLevelState == LevelState.Level_Complete)
			{
				PackConfigManager.Instance.SetActualPackByFullIndex(CurrentLevelIndex);
				PackConfigManager.Instance.SetActualIndexByFull(CurrentLevelIndex);
				GameManager.Instance.IsSecretRoom = false;
				Application.LoadLevel(gameLevel.LevelSceneName);
			}
		}
	}
}
