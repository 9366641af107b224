/*
 * Keeps the saved pack and level progress as a singleton that survives scene loads. Init loads
 * GamePacks from SettingsSystem.UserSettings and flattens every pack's levels, pack by pack, into
 * one list, so a full index is a level's position across all packs while local indices are a pack
 * position and an in-pack position. The current pack and level start at -1 for none; CompleteLevel
 * and UnlockPack change level states and then SaveInformation writes the GamePacks object back to
 * user settings.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    public class PackConfigManager : MonoSingleton<PackConfigManager>
    {
        List<object> configPackList;
        List<GamePack> packList;
        List<GameLevel> levelList;
        GamePacks gamePacks;

        int actualPack;
        int actualLevel;

        #region Exposed Values

        /// <summary>
        /// Any negative value is stored as -1, meaning no pack selected; values past the last pack
        /// are not checked here but make GetActualPack return null.
        /// </summary>
        public int ActualPackIndex
        {
            get { return actualPack; }
            set
            {
                actualPack = value;
                if (actualPack < 0)
                {
                    actualPack = -1;
                }
            }
        }

        /// <summary>
        /// Saves the raw value into UserData.SavedLevelIndex before clamping, so setting -3 stores
        /// -3 in settings while the field becomes -1.
        /// </summary>
        public int ActualLevelIndex
        {
            get { return actualLevel; }
            set 
            {
                actualLevel = value;
                var ud = SettingsSystem.UserSettings.Get<UserData>();
                ud.SavedLevelIndex = value;
                SettingsSystem.UserSettings.Set<UserData>(ud);
                if (actualLevel < 0)
                {
                    actualLevel = -1;
                }
            }
        }

        #endregion

        protected override void Init()
        {
            gamePacks = SettingsSystem.UserSettings.Get<GamePacks>();
            packList = gamePacks.Packs;

            levelList = new List<GameLevel>();

            // Flattening order fixes the full index: with packs of 3 and 4 levels, level 0 of pack
            // 1 is full index 3.
            for (int a = 0; a < packList.Count; a++)
            {
                for (int b = 0; b < packList[a].GetLevelsCount(); b++)
                {
                    levelList.Add(packList[a].GetLevelByIndex(b));
                }
            }

            actualPack = -1;
            actualLevel = -1;

            // Keeps this object, and the loaded progress, alive across scene loads.
            DontDestroyOnLoad(gameObject);
        }

        #region Save

        public void SaveInformation()
        {
            SettingsSystem.UserSettings.Set<GamePacks>(gamePacks);
        }

        #endregion

        #region Complete Action
        /// <summary>
        /// Mark the actual level like Level_Complete and open the level that follows it
        /// </summary>
        public void CompleteLevel()
        {
            // Both indices must be set; otherwise nothing changes or saves.
            if (actualPack < 0 || actualLevel < 0)
            {
                Debug.Log("Error: not correct indexes");
                return;
            }

            // Last level in its pack: the next level lies in the next pack, which is opened into
            // only if that pack is already open.
            if (actualLevel == packList[actualPack].GetLevelsCount() - 1)//if actual level last in pack
            {
                if (actualPack == packList.Count - 1)//if actual pack last
                {
                    // Saves only when the state actually changes, so replaying the last level of
                    // the last pack does not rewrite settings.
                    if (packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState != LevelState.Level_Complete)
                    {
                        packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState = LevelState.Level_Complete;
                        SaveInformation();
                    }
                }
                else
                {
                    // For a locked next pack only this level is marked; UnlockPack later opens the
                    // first level of that pack.
                    if (!packList[actualPack + 1].IsPackOpen)//if next pack not unlocked
                    {
                        if (packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState != LevelState.Level_Complete)
                        {
                            packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState = LevelState.Level_Complete;
                            SaveInformation();
                        }//after unclock next pack will be open
                    }
                    else//next pack already opened - change first level in next pack
                    {
                        packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState = LevelState.Level_Complete;

                        // Opens the next pack's first level only if it is neither open nor
                        // complete, so a finished level is never set back to open; with packs of 3
                        // levels, completing level 2 of pack 0 opens level 0 of pack 1.
                        if (packList[actualPack + 1].GetLevelByIndex(0).CurrentLevelState != LevelState.Level_Complete 
                            && packList[actualPack + 1].GetLevelByIndex(0).CurrentLevelState != LevelState.Level_Open)
                        {
                            packList[actualPack + 1].GetLevelByIndex(0).CurrentLevelState = LevelState.Level_Open;
                        }

                        SaveInformation();
                    }
                }
            }
            else
            {
                // Ordinary case: the next level in the same pack becomes Level_Open unless it is
                // already open or complete, and progress is saved every time.
                packList[actualPack].GetLevelByIndex(actualLevel).CurrentLevelState = LevelState.Level_Complete;
                if (packList[actualPack].GetLevelByIndex(actualLevel + 1).CurrentLevelState != LevelState.Level_Complete
                    && packList[actualPack].GetLevelByIndex(actualLevel + 1).CurrentLevelState != LevelState.Level_Open)
                {
                    packList[actualPack].GetLevelByIndex(actualLevel + 1).CurrentLevelState = LevelState.Level_Open;
                }

                SaveInformation();
            }
        }
        #endregion

        #region Exposed methods

        /// <summary>
        /// Returns the field itself, indexed by full index.
        /// </summary>
        public List<GameLevel> GetFullLevelList()
        {
            return levelList;
        }


        public GamePack GetPackByIndex(int index)
        {
            return packList[index];
        }

        public GamePack GetActualPack()
        {
            if (actualPack < 0)
            {
                Debug.Log("Actual pack index < 0");
                return null;
            }

            if (actualPack >= packList.Count)
            {
                Debug.Log("Actual pack index > packs cound");
                return null;
            }

            return packList[actualPack];
        }

        public GameLevel GetActualLevel()
        {
            // Both indices must be non-negative; otherwise this logs and returns null.
            if (actualPack < 0 || actualLevel < 0)
            {
                Debug.Log("Actual index < 0");
                return null;
            }

            return packList[actualPack].GetLevelByIndex(actualLevel);
        }

        public GameLevel GetLevelByIndex(int index)
        {
            // Negative gives null; an index at or past the level count throws
            // ArgumentOutOfRangeException.
            if (index < 0)
            {
                Debug.Log("Actual index < 0");
                return null;
            }

            return levelList[index];
        }


        /// <summary>
        /// Highest in-pack index whose state is Level_Open, or 0 if none; needs a current pack,
        /// since a null from GetActualPack makes the loop throw.
        /// </summary>
        public int GetLastOpenedLevelIndex()
        {
            int last = 0;

            for (int a = 0; a < GetActualPack().GetLevelsCount(); a++)
            {
                if (GetActualPack().GetLevelByIndex(a).CurrentLevelState == LevelState.Level_Open)
                {
                    last = a;
                }
            }

            return last;
        }

        /// <summary>
        /// Same scan for Level_Complete; 0 also covers the case where nothing is complete.
        /// </summary>
        public int GetLastCompletedLevelIndex()
        {
            int last = 0;

            for (int a = 0; a < GetActualPack().GetLevelsCount(); a++)
            {
                if (GetActualPack().GetLevelByIndex(a).CurrentLevelState == LevelState.Level_Complete)
                {
                    last = a;
                }
            }

            return last;
        }

        /// <summary>
        /// Scans from the end for the first completed level across all packs; returns 0 both when
        /// none is complete and when only level 0 is.
        /// </summary>
        public int GetLastCompletedFullLevelIndex()
        {
            for (int a = levelList.Count - 1; a >= 0; a--)
            {
                if (levelList[a].CurrentLevelState == LevelState.Level_Complete)
                {
                    return a;
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds the level counts of all earlier packs to the local level index; with packs of 3, 4
        /// and 2 levels, pack 2 level 1 gives 3 + 4 + 1 = 8. No range check is made.
        /// </summary>
        public int GetFullIndex(int localPackIndex, int localLevelIndex)
        {
            int index = 0;

            for (int b = 0; b < localPackIndex; b++)
            {
                index += packList[b].GetLevelsCount();
            }
            index += localLevelIndex;

            return index;
        }

        /// <summary>
        /// First level whose scene name equals the argument; an unknown name logs and returns 0,
        /// the same as the first level.
        /// </summary>
        public int GetFullIndexBySceneName(string LevelName)
        {
            for (int a = 0; a < levelList.Count; a++)
            {
                if (levelList[a].LevelSceneName.Equals(LevelName))
                {
                    return a;
                }
            }
            Debug.Log("Level was not found");
            return 0;
        }

        /// <summary>
        /// Subtracts whole pack sizes until the remainder fits in a pack, then sets only
        /// ActualLevelIndex, which also saves it; the pack is set separately by
        /// SetActualPackByFullIndex. With packs of 3, 4 and 2, full index 5 becomes 5 - 3 = 2,
        /// level 2 of pack 1. An index of 9 or more sets nothing.
        /// </summary>
        public void SetActualIndexByFull(int fullIndex)
        {
           
            for (int a = 0; a < packList.Count; a++)
            {
                if (packList[a].GetLevelsCount() <= fullIndex)
                {
                    fullIndex -= packList[a].GetLevelsCount();
                }
                else
                {
                    ActualLevelIndex = fullIndex;
                    break;
                }
            }
        }

        /// <summary>
        /// Same walk as SetActualIndexByFull but sets ActualPackIndex to the pack reached;
        /// out-of-range input leaves it unchanged.
        /// </summary>
        public void SetActualPackByFullIndex(int fullIndex)
        {
            for (int a = 0; a < packList.Count; a++)
            {
                if (packList[a].GetLevelsCount() <= fullIndex)
                {
                    fullIndex -= packList[a].GetLevelsCount();
                }
                else
                {
                    ActualPackIndex = a;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns the pack reached by the same walk, or 0 when the index is past all levels.
        /// </summary>
        public int GetPackIndexByFullIndex(int fullIndex)
        {
            for (int a = 0; a < packList.Count; a++)
            {
                if (packList[a].GetLevelsCount() <= fullIndex)
                {
                    fullIndex -= packList[a].GetLevelsCount();
                }
                else
                {
                    return a;
                }
            }

            return 0;
        }

        /// <summary>
        /// Returns the remaining in-pack index from the same walk, or 0 when past all levels.
        /// </summary>
        public int GetLevelIndexByFullIndex(int fullIndex)
        {
            for (int a = 0; a < packList.Count; a++)
            {
                if (packList[a].GetLevelsCount() <= fullIndex)
                {
                    fullIndex -= packList[a].GetLevelsCount();
                }
                else
                {
                    return fullIndex;
                }
            }

            return 0;
        }

        public int GetPacksCount()
        {
            // -1 signals that Init has not loaded the packs yet.
            if (packList != null) return packList.Count;

            Debug.Log("Packs was not loaded");
            return -1;
        }

        /// <summary>
        /// Pack1 to Pack3 map to pack indices 1 to 3, so pack 0 is not reachable here, and other
        /// purchase types do nothing.
        /// </summary>
        public void UnlockPack(PurchaseIDType purchaseType)
        {
            switch (purchaseType)
            {
                case PurchaseIDType.Pack1:
                    {
                        UnlockPack(1);
                    }
                    break;
                case PurchaseIDType.Pack2:
                    {
                        UnlockPack(2);
                    }
                    break;
                case PurchaseIDType.Pack3:
                    {
                        UnlockPack(3);
                    }
                    break;
            }
        }

        /// <summary>
        /// An already open pack returns without saving. Otherwise the pack is opened, a closed
        /// first level becomes Level_Open, every other level keeps its state, and progress is
        /// saved.
        /// </summary>
        public void UnlockPack(int packIndex)
        {
            if (packList[packIndex].IsPackOpen)
            {
                return;
            }
            packList[packIndex].IsPackOpen = true;
            for (int a = 0; a < packList[packIndex].GetLevelsCount(); a++)
            {
                if (a == 0)
                {
                    if (packList[packIndex].GetLevelByIndex(a).CurrentLevelState == LevelState.Level_Close)
                    {
                        packList[packIndex].GetLevelByIndex(a).CurrentLevelState = LevelState.Level_Open;
                    }
                }
                else
                {
                    if (packList[packIndex].GetLevelByIndex(a).CurrentLevelState == LevelState.Level_Close)
                    {
                        packList[packIndex].GetLevelByIndex(a).CurrentLevelState = LevelState.Level_Close;
                    }
                }
            }
            SaveInformation();
        }
        #endregion
    }
}
