/*
 * Runs menu controllers, the audio manager, pack progress, the rate and secret-room flows, layout
 * helpers and font config together, with Host setting screen size, network reachability and frame
 * steps. Each test checks what a player would meet: loaded scene names, label texts, music and
 * effect playback, and values that survive Restart. Menus are made by Scene and driven by calling
 * their button handlers or sending messages, and Host.Frame lets queued scene loads and timed
 * fades finish before each check. Shared state sits in GameManager.Instance,
 * PackConfigManager.Instance and the lastTransition map that back buttons read, so several tests
 * set that map or the pack state before the step they check.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

// The core jobs and the menus' back buttons through the real classes.
public class CoreTests : TestWorld
{
    /// <summary>
    /// When start is true, one Host.Frame runs before returning, so startup work such as making the
    /// GameManager has happened before the test asserts.
    /// </summary>
    private static T Scene<T>(bool start = false) where T : MonoBehaviour
    {
        T menu = Go(typeof(T).Name).AddComponent<T>();
        if (start)
        {
            Host.Frame();
        }
        return menu;
    }

    /// <summary>
    /// Reaches the music source through the audio manager's private _backgroundSound field, read by
    /// its field name.
    /// </summary>
    private static AudioSource Music()
    {
        return Get<SoundHandler>(GameManager.Instance.AudioManager, "_backgroundSound").GetComponent<AudioSource>();
    }

    /// <summary>
    /// The private pool of effect handlers now in use; an empty pool means no sound effect is
    /// playing.
    /// </summary>
    private static List<SoundHandler> Playing()
    {
        return Get<List<SoundHandler>>(GameManager.Instance.AudioManager, "_activeSoundObjectsPool");
    }

    [Fact]
    public void StartMenuMakesOneGameManagerWithMusicAndPlayOpensTheLastOpenPack()
    {
        MoPubAndroid.destroyBanner();
        // Starting the start menu is expected to create exactly one GameManager with its five
        // handlers, play loop1 as music, show the banner and point all seven back transitions at
        // StartMenu.
        StartMenuController start = Scene<StartMenuController>(true);

        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.Equal(5, Object.FindObjectsOfType<SoundHandler>().Length);
        Assert.Equal("loop1", Music().clip.name);
        Assert.True(Music().isPlaying);
        Assert.Equal("banner-ad-unit-id", MoPubAndroid.BannerAdUnitId);
        Assert.Equal(7, GameManager.Instance.lastTransition.Count);
        Assert.All(GameManager.Instance.lastTransition.Values, back => Assert.Equal("StartMenu", back));

        // With pack 2 unlocked, Play selects pack 2 as the current pack and loads SelectLevelMenu.
        // The single GameManager and its music carry over the load.
        PackConfigManager.Instance.UnlockPack(2);
        start.OnPlayButtonClick();
        Host.Frame();

        Assert.Equal(2, PackConfigManager.Instance.ActualPackIndex);
        Assert.Equal("SelectLevelMenu", Application.loadedLevelName);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Assert.True(Music().isPlaying);
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndBackButtonsReturnWhereTheyCameFrom()
    {
        // Each step makes a fresh controller, sends a handler name and checks the loaded scene
        // after one frame. The order matters: the MoreGamesMenu back button returns to StartMenu
        // in the third step and to OptionsMenu in the eighth, whichever menu opened it last.
        var steps = new (System.Func<MonoBehaviour> menu, string message, string level)[]
        {
            (() => Scene<StartMenuController>(), "OnBonusButtonClick", "BonusMenu"),
            (() => Scene<StartMenuController>(), "OnMoreGamesButtonClick", "MoreGamesMenu"),
            (() => Scene<MoreGamesMenuController>(), "OnBackButtonClick", "StartMenu"),
            (() => Scene<StartMenuController>(), "OnOptionsButtonClick", "OptionsMenu"),
            (() => Scene<OptionsMenuController>(), "OnRateButtonClick", "RateMenu"),
            (() => Scene<OptionsMenuController>(), "OnWalkthroughsButtonClick", "WalkthroughsMenu"),
            (() => Scene<OptionsMenuController>(), "OnMoreGamesButtonClick", "MoreGamesMenu"),
            (() => Scene<MoreGamesMenuController>(), "OnBackButtonClick", "OptionsMenu"),
            (() => Scene<OptionsMenuController>(), "OnHowToPlayButtonClick", "HowToPlayMenu"),
            (() => Scene<HowToPlayMenuController>(), "OnBackButtonClick", "OptionsMenu"),
            (() => Scene<OptionsMenuController>(), "OnBonusButtonClick", "BonusMenu"),
            (() => Scene<OptionsMenuController>(), "OnButtonBackClick", "StartMenu"),
        };
        foreach (var step in steps)
        {
            step.menu().SendMessage(step.message);
            Host.Frame();
            Assert.Equal(step.level, Application.loadedLevelName);
        }
        // Rate, Walkthroughs and Bonus were last opened from the options menu, so all three record
        // OptionsMenu as their back target, even though Bonus was first opened from the start
        // menu.
        Assert.All(new[] { TransitionMenuType.transition_Rate, TransitionMenuType.transition_Walkthroughs, TransitionMenuType.transition_Bonus },
            key => Assert.Equal("OptionsMenu", GameManager.Instance.lastTransition[key]));
    }

    [Fact]
    public void OptionsMuteTogglesChangeLabelsPauseMusicAndSurviveARestart()
    {
        // The scene is built inactive so both label controllers get their optMenuController link
        // before any of their startup code runs.
        GameObject scene = Go("OptionsMenu", null, false);
        OptionsMenuController options = scene.AddComponent<OptionsMenuController>();
        UILabel music = Go("Music", scene).AddComponent<UILabel>();
        Set(music.gameObject.AddComponent<OptionsMenuMusicLabelController>(), "optMenuController", options);
        UILabel sound = Go("Sound", scene).AddComponent<UILabel>();
        Set(sound.gameObject.AddComponent<OptionsMenuSoundLabelController>(), "optMenuController", options);
        scene.SetActive(true);
        Host.Frame();
        Assert.Equal(new[] { "Music: On", "Sound FX: On" }, new[] { music.text, sound.text });

        options.OnMuteMusicButtonClick();
        options.OnMuteSFXButtonClick();

        // Muting effects empties the playing pool at once. The music keeps playing through its
        // fade and has stopped after a 2.1 step.
        Assert.Equal(new[] { "Music: Off", "Sound FX: Off" }, new[] { music.text, sound.text });
        Assert.Empty(Playing());
        Assert.True(Music().isPlaying);
        Host.Frame(2.1f);
        Assert.False(Music().isPlaying);

        // After Restart both mute flags come back from saved settings, so a tap effect does not
        // play, and unmuting music starts loop1 again.
        Restart();
        AudioManager audio = GameManager.Instance.AudioManager;
        Assert.True(audio.MuteMusic && audio.MuteSFX);
        Assert.False(Music().isPlaying);
        audio.PlaySound(GameConstants.TapSFX);
        Assert.Empty(Playing());
        audio.MuteMusic = false;
        Assert.True(Music().isPlaying);
        Assert.Equal("loop1", Music().clip.name);
    }

    [Fact]
    public void CompletingTheLastLevelOfPackZeroOpensPackOneOnlyOnceItIsUnlockedAndKeepsItAfterARestart()
    {
        PackConfigManager packs = PackConfigManager.Instance;
        // Level 7 is the last level of pack 0. With pack 1 still closed, completing it marks it
        // complete but leaves pack 1 level 0 closed.
        packs.ActualPackIndex = 0;
        packs.ActualLevelIndex = 7;

        packs.CompleteLevel();
        Assert.Equal(LevelState.Level_Complete, packs.GetPackByIndex(0).GetLevelByIndex(7).CurrentLevelState);
        Assert.Equal(LevelState.Level_Close, packs.GetPackByIndex(1).GetLevelByIndex(0).CurrentLevelState);

        // Unlocking pack 1 afterwards and restarting shows pack 1 open with its first level open
        // and second closed. The completion of full index 7 is kept.
        packs.UnlockPack(PurchaseIDType.Pack1);
        Restart();

        GamePack pack1 = PackConfigManager.Instance.GetPackByIndex(1);
        Assert.True(pack1.IsPackOpen);
        Assert.Equal(new[] { LevelState.Level_Open, LevelState.Level_Close },
            new[] { pack1.GetLevelByIndex(0).CurrentLevelState, pack1.GetLevelByIndex(1).CurrentLevelState });
        Assert.Equal(LevelState.Level_Complete, PackConfigManager.Instance.GetFullLevelList()[7].CurrentLevelState);
    }

    [Fact]
    public void RateAlertsWhenOfflineOpensTheStoreWhenOnlineAndSkipGoesBack()
    {
        Ui();
        // The alert is made from the Resources prefab and put into the rate menu's private alert
        // field before the scene is activated.
        AlertUIController alert = ((GameObject)Object.Instantiate(Resources.Load(GameConstants.AlertPrefabName))).GetComponent<AlertUIController>();
        GameObject scene = Go("RateMenu", null, false);
        RateMenuController rate = scene.AddComponent<RateMenuController>();
        Set(rate, "alert", alert);
        scene.SetActive(true);
        Host.Frame();

        // When offline, Rate shows the no-internet caption and opens no URL. On a carrier
        // connection it opens the configured RateMe URL and saves WasRate, which Restart then
        // shows.
        Host.InternetReachability = NetworkReachability.NotReachable;
        rate.OnRateButtonClick();
        Assert.Equal("Internet is not available.", Get<UILabel>(alert, "resultCaption").text);
        Assert.Null(Host.LastOpenedURL);

        Host.InternetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
        rate.OnRateButtonClick();
        Assert.Equal(ApplicationSettings.Get<RateMeSettings>().URL, Host.LastOpenedURL);
        Restart();
        Assert.True(UserSettings.Get<UserPrefs>().WasRate);

        // Skip goes to whatever lastTransition holds for Rate, here set to MoreGamesMenu.
        GameManager.Instance.lastTransition[TransitionMenuType.transition_Rate] = "MoreGamesMenu";
        Scene<RateMenuController>().OnSkipButtonClick();
        Host.Frame();
        Assert.Equal("MoreGamesMenu", Application.loadedLevelName);
    }

    [Fact]
    public void CollectedItemsShowTheCountTheIconsAndTheCaptionAndGateTheSecretRoom()
    {
        // With a count of 2, the label shows 2, the first two of the three icons have alpha 1 and
        // the third 0, and the caption asks for the rest.
        GameManager.Instance.CollectedItemsCount = 2;
        GameObject scene = Go("ItemCollectionStatus", null, false);
        var icons = Enumerable.Range(0, 3).Select(i => Go("Item" + i, scene).AddComponent<CollectedItem>()).ToList();
        Set(scene.AddComponent<CollectedItemsUI>(), "items", icons);
        UILabel count = Go("Count", scene).AddComponent<UILabel>();
        count.gameObject.AddComponent<UIItemsCountCaptionController>();
        UILabel caption = Go("Caption", scene).AddComponent<UILabel>();
        caption.gameObject.AddComponent<ItemsMenuCaptionController>();
        scene.SetActive(true);
        Host.Frame();
        Assert.Equal("2", count.text);
        Assert.Equal(new[] { 1f, 1f, 0f }, icons.Select(icon => icon.GetComponent<UISprite>().alpha));
        Assert.Equal("Find all items or buy them to unlock", caption.text);

        // Setting the count to 3 updates the label and all icons at once, with no frame in
        // between.
        GameManager.Instance.CollectedItemsCount = 3;
        Assert.Equal("3", count.text);
        Assert.Equal(new[] { 1f, 1f, 1f }, icons.Select(icon => icon.GetComponent<UISprite>().alpha));

        // With the count at 3 but no BuyItem purchase, the secret-room click loads
        // ItemCollectionStatus and records BonusMenu as its back target.
        Scene<SecretRoomUIClickController>().SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("ItemCollectionStatus", Application.loadedLevelName);
        Assert.Equal("BonusMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom]);

        // Once BuyItem is owned, the click sets IsSecretRoom and loads SecretRoom. Starting the
        // start menu clears the flag again.
        Billing.Store.MarkPurchased("BuyItem");
        Scene<SecretRoomUIClickController>().SendMessage("OnClick");
        Assert.True(GameManager.Instance.IsSecretRoom);
        Host.Frame();
        Assert.Equal("SecretRoom", Application.loadedLevelName);

        Scene<StartMenuController>(true);
        Assert.False(GameManager.Instance.IsSecretRoom);
    }

    [Fact]
    public void SoundsReuseThePooledHandlersAndMusicFadesOutAndInThroughGoKit()
    {
        // Five taps raise the handler count from the five made at startup to six. After a 0.3 step
        // the taps have ended, and five more taps reuse the same six handlers.
        AudioManager audio = GameManager.Instance.AudioManager;
        for (int i = 0; i < 5; i++)
        {
            audio.PlaySound(GameConstants.TapSFX);
        }
        Assert.Equal(6, Object.FindObjectsOfType<SoundHandler>().Length);
        Host.Frame(0.3f);
        Assert.Empty(Playing());
        for (int i = 0; i < 5; i++)
        {
            audio.PlaySound(GameConstants.TapSFX);
        }
        Assert.Equal(6, Object.FindObjectsOfType<SoundHandler>().Length);
        List<SoundHandler> playing = new List<SoundHandler>(Playing());

        // Muting effects stops every handler that was playing and empties the pool.
        audio.MuteSFX = true;
        Assert.Empty(Playing());
        Assert.DoesNotContain(playing, handler => handler.GetComponent<AudioSource>().isPlaying);

        // Muting music halves the volume after a 1 step and stops playback after a second one.
        // Unmuting plays at once and is back at full volume after a 2 step.
        audio.MuteMusic = true;
        Host.Frame(1f);
        Assert.Equal(0.5f, Music().volume, 3);
        Assert.True(Music().isPlaying);
        Host.Frame(1f);
        Assert.False(Music().isPlaying);

        audio.MuteMusic = false;
        Assert.True(Music().isPlaying);
        Host.Frame(2f);
        Assert.Equal(1f, Music().volume);

        // A track set while music is muted is the one that plays on unmute.
        audio.MuteMusic = true;
        Host.Frame(2.1f);
        // The new track does not start while music is muted.
        audio.SetBackgroundSound(GameConstants.TapSFX, true);
        Assert.False(Music().isPlaying);
        audio.MuteMusic = false;
        Assert.Equal(GameConstants.TapSFX, Music().clip.name);
    }

    [Fact]
    public void LayoutHelpersScaleTheRootSortLayersAndPlaceOverlays()
    {
        // At 640 by 1136, UIController sets manualHeight to the screen height of 1136.
        // UIProportionController switches to FixedSize with 1704, which is 1136 times 1.5.
        Host.SetScreen(640, 1136);
        GameObject root = Go("Root", null, false);
        UIRoot uiRoot = root.AddComponent<UIRoot>();
        root.AddComponent<UIController>();
        root.SetActive(true);
        Assert.Equal(1136, uiRoot.manualHeight);

        GameObject proportional = Go("Proportional", null, false);
        UIRoot scaled = proportional.AddComponent<UIRoot>();
        proportional.AddComponent<UIProportionController>();
        proportional.SetActive(true);
        Assert.Equal(UIRoot.Scaling.FixedSize, scaled.scalingStyle);
        Assert.Equal(1704, scaled.manualHeight);
        Host.SetScreen(960, 640);

        GameObject layer = Go("Layer", null, false);
        UIPanel panel = layer.AddComponent<UIPanel>();
        // The popUpLayer position is expected to give the panel a sorting order of 3 after one
        // frame.
        Set(layer.AddComponent<UILayerController>(), "currentLayer", UILayerController.LayerPosition.popUpLayer);
        layer.SetActive(true);
        Host.Frame();
        Assert.Equal(3, panel.sortingOrder);

        GameObject ui = Ui();
        // The static blackout counter is reset so counts left by other tests in the same process
        // do not carry over. Two enables and one disable keep the sprite on, and the second
        // disable turns it off.
        typeof(BlackoutController).GetField("_blackoutCounter", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0);
        BlackoutController.SetEnableBlackout(true);
        BlackoutController.SetEnableBlackout(true);
        BlackoutController.SetEnableBlackout(false);
        UISprite blackout = ui.transform.GetChild(0).GetComponentInChildren<UISprite>();
        Assert.True(blackout.enabled);
        BlackoutController.SetEnableBlackout(false);
        Assert.False(blackout.enabled);

        // When activated, the loading screen reparents itself under the camera at local position
        // (0, 50, 0).
        GameObject loading = Go("Loading", null, false);
        loading.AddComponent<LoadingScreenController>();
        loading.SetActive(true);
        Assert.Same(Object.FindObjectOfType<Camera>().transform, loading.transform.parent);
        Assert.Equal(new Vector3(0, 50, 0), loading.transform.localPosition);
    }

    [Fact]
    public void FontConfigReadsEveryLanguageAndTheLocalizationLanguagePicksOne()
    {
        // Builds one Language element that gives all four button kinds the same font size, so any
        // button config shows which language was picked.
        string Language(string name, int size)
        {
            return "<Language language=\"" + name + "\">"
                + string.Concat(new[] { "BaseButton", "SpecialButton1", "SpecialButton2", "BigButton" }
                    .Select(b => "<" + b + " fontSize=\"" + size + "\" width=\"200\" height=\"60\" shiftDistance=\"4\"/>"))
                + "</Language>";
        }
        string xml = "<Languages>" + Language("English", 30) + Language("German", 24) + "</Languages>";
        FontConfig config = (FontConfig)new XmlSerializer(typeof(FontConfig)).Deserialize(new StringReader(xml));

        // GetLanguageConfig follows Localization.language and falls back to the English entry for
        // a language it does not list.
        Localization.language = "German";
        Assert.Equal(24, config.GetLanguageConfig().UIBaseButtonConfig.GetFontSize());
        Assert.Equal(24, config.GetLanguageConfig().UIBigButtonConfig.GetFontSize());
        Localization.language = "Klingon";
        Assert.Equal(30, config.GetLanguageConfig().UIBaseButtonConfig.GetFontSize());
    }
}
