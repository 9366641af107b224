/*
 * Adds a check, made once in Start, of whether a rate prompt is due, and stores the answer in
 * GameManager.NeedRate. The prompt is due only if the user has not rated yet, pack index 0 is
 * current, the level index is 3 or 7, and that level is above LastRatedLevel. WasRate and
 * LastRatedLevel read and write UserPrefs through SettingsSystem.UserSettings.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class UIGamePlayPanelControllerWithRate : UIGamePlayPanelController
    {
        //Создается ли попап
        private bool rateAlertCreated = false;

        //Попап
        private GameObject rateAlert;

        #region work with rate

        void Start()
        {
            if (!WasRate && NeedToShowRateMenu())
            {
                // NeedRate is assigned in both branches, so a value left from an earlier level is
                // always overwritten.
                MonoSingleton<GameManager>.Instance.NeedRate = true;
            }
            else
            {
                MonoSingleton<GameManager>.Instance.NeedRate = false;
            }
            
           
        }

        
        //Нужно ли чтобы показалось попап 
        private bool NeedToShowRateMenu()
        {
            bool value = false;

            //Если первый пак 
            if (MonoSingleton<PackConfigManager>.Instance.ActualPackIndex == 0)
            {
                //и это 3 или 7 уровень
                if (MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex == 3 || MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex == 7)
                {
                    value = true;
                }
            }

            //И попап был уже оценен после текущего уровня
            if (value && LastRatedLevel >= MonoSingleton<PackConfigManager>.Instance.ActualLevelIndex)
            {
                //То попап не показывать
                value = false;
            }


            return value;
        }

        #endregion

        #region accessors

        public static bool WasRate
        {
            get
            {
                UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
                return prefs.WasRate;
            }
            set
            {
                // Reads the stored prefs, changes one field and saves the whole object back, so
                // the other prefs fields keep their stored values.
                UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
                prefs.WasRate = value;
                SettingsSystem.UserSettings.Set( prefs );
            }
        }

        public static int LastRatedLevel
        {
            get
            {
                UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
                return prefs.LastRateLevel;
            }
            set
            {
                UserPrefs prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
                prefs.LastRateLevel = value;
                SettingsSystem.UserSettings.Set( prefs );
            }
        }

        #endregion
    }
}
