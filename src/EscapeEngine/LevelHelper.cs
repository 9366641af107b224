/*
 * Moves through the packs and levels kept by PackConfigManager. WinLevel completes the actual
 * level, except in the secret room, and then shows an interstitial ad. LoadNextLevel picks the
 * following level and loads its scene, or reports failure, a locked pack or a won game through
 * callbacks.
 */
using System;
using UnityEngine;

namespace EscapeEngine
{
    public class LevelHelper
    {
        public void WinLevel()
        {
            if (!GameManager.Instance.IsSecretRoom)
            {
                PackConfigManager.Instance.CompleteLevel();
            }
            MoPubController.ShowInterstitialAd();
        }

        public void LoadNextLevel(Action onWinGame, Action onPackLocked, Action onFail, GameObject loadScreen)
        {
            PackConfigManager packConfig = PackConfigManager.Instance;
            if (packConfig.GetActualLevel() == null)
            {
                onFail();
                return;
            }

            int packIndex = packConfig.ActualPackIndex;
            // Example: at level 4 of a 5-level pack, index 5 equals the count, so play rolls over
            // to level 0 of the next pack.
            int levelIndex = packConfig.ActualLevelIndex + 1;
            if (levelIndex == packConfig.GetActualPack().GetLevelsCount())
            {
                // Past the last level of the last pack the game is won and nothing loads.
                if (packIndex == packConfig.GetPacksCount() - 1)
                {
                    onWinGame();
                    return;
                }
                packIndex++;
                levelIndex = 0;
                if (!packConfig.GetPackByIndex(packIndex).IsPackOpen)
                {
                    onPackLocked();
                    return;
                }
            }

            // The indices change only after every check passes, so a win or a locked pack leaves
            // the actual level unchanged.
            packConfig.ActualPackIndex = packIndex;
            packConfig.ActualLevelIndex = levelIndex;
            loadScreen.SetActive(true);
            Application.LoadLevel(packConfig.GetActualLevel().LevelSceneName);
        }
    }
}
