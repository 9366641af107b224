/*
 * Keeps game-wide state that survives scene loads. It holds each menu's back target in
 * lastTransition, the ad flag, and a forced start index for the level list. It also builds the
 * level, purchase and audio helpers. The collected-item count is written straight through to user
 * settings, and events tell listeners when the ad flag or the count changes. Init runs once, so
 * the helpers exist before any caller reads them.
 */
using System;
using System.Collections.Generic;
using EscapeEngine.UILogic.UIManagers;
using UnityEngine;

namespace EscapeEngine
{
    public class GameManager : MonoSingleton<GameManager>
    {
        #region Events

        public event Action OnAdChanged;
        public event Action<int> onItemsCountChanged;

        #endregion

        public int forcedUIStartLevelIndex;

        /// <summary>
        /// Maps each menu transition type to the scene or menu name to go back to. Init fills every
        /// enum value with the start menu scene, so lookups never miss a key.
        /// </summary>
        public Dictionary<TransitionMenuType, string> lastTransition;

        private bool _isAdsEnabled;

        #region Exposed Values

        public AudioManager AudioManager { get; private set; }

        public LevelHelper LevelHelper { get; private set; }

        public PurchaseHelper PurchaseHelper { get; private set; }

        public GameMenuController GameMenuController
        {
            get { return FindObjectOfType<GameMenuController>(); }
        }

        public bool IsSecretRoom { get; set; }

        public bool NeedRate { get; set; }

        public int CurrentVideoIndex { get; set; }

        /// <summary>
        /// Setting false also hides the banner. OnAdChanged fires on every set, even when the value
        /// does not change.
        /// </summary>
        public bool bIsAdsEnabled
        {
            get { return _isAdsEnabled; }
            set
            {
                _isAdsEnabled = value;
                if (!value)
                {
                    MoPubController.HideBanner();
                }
                if (OnAdChanged != null)
                {
                    OnAdChanged();
                }
            }
        }

        public int CollectedItemsCount
        {
            get { return SettingsSystem.UserSettings.Get<ItemSettings>().CollectedItemsCount; }
            // The settings record is fetched, updated and saved at once, and only then do
            // listeners get the new count.
            set
            {
                var items = SettingsSystem.UserSettings.Get<ItemSettings>();
                items.CollectedItemsCount = value;
                SettingsSystem.UserSettings.Set(items);
                if (onItemsCountChanged != null)
                {
                    onItemsCountChanged(value);
                }
            }
        }

        public bool IsItemCollected
        {
            get
            {
                // E.g. with 5 collectible items in app settings, a count of 5 counts as collected.
                // Buying the item also counts.
                return CollectedItemsCount >= SettingsSystem.ApplicationSettings.Get<AppSettings>().CollectibleItemsCount
                    || IsItemPurchased(PurchaseIDType.BuyItem);
            }
        }

        #endregion

        protected override void Init()
        {
            DontDestroyOnLoad(gameObject);

            lastTransition = new Dictionary<TransitionMenuType, string>();
            foreach (TransitionMenuType type in Enum.GetValues(typeof(TransitionMenuType)))
            {
                lastTransition[type] = GameConstants.SceneStartMenu;
            }

            LevelHelper = new LevelHelper();
            PurchaseHelper = new PurchaseHelper();
            // Ads start off when RemoveAds or AllPacks was bought. The field is set directly, so
            // no banner call or OnAdChanged happens during Init.
            _isAdsEnabled = !(IsItemPurchased(PurchaseIDType.RemoveAds) || IsItemPurchased(PurchaseIDType.AllPacks));

            AudioManager = new AudioManager();
            var prefs = SettingsSystem.UserSettings.Get<UserPrefs>();
            // Music plays only when user prefs do not mute it.
            AudioManager.SetBackgroundSound(GameConstants.BackgroundSound, !prefs.MuteMusic);
            AudioManager.MuteSFX = prefs.MuteSFX;
            AudioManager.MuteMusic = prefs.MuteMusic;
        }

        #region Exposed methods

        public void IsInternetAvailable(Action onAvailable, Action onNotAvailable)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                onAvailable();
            }
            else
            {
                onNotAvailable();
            }
        }

        public bool IsItemPurchased(PurchaseIDType purchaseType)
        {
            return Billing.Store.IsPurchased(purchaseType.ToString());
        }

        public void SwitchToGameTransitionState(GameTransitionState state)
        {
            // Leaving for a game transition clears the secret-room flag and shows the banner.
            IsSecretRoom = false;
            MoPubController.ShowBanner();
        }

        public void PlayVideoWithParameters(int videoIndex, bool p1, bool p2)
        {
            CurrentVideoIndex = videoIndex;
        }

        #endregion
    }
}
