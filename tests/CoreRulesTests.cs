/*
 * Checks the rules under the core managers through their Instance singletons: how completing a
 * level changes level states across packs, how full level indexes map to pack and level indexes,
 * where the settings store reads and writes, how GameManager.Instance is found or rebuilt, and how
 * the ad and collected-item flags follow purchases and counts. CompleteLevel takes no arguments
 * and acts on ActualPackIndex and ActualLevelIndex, so those two setters must run before it, as
 * the Complete helper does.
 */
using System;
using System.Collections.Generic;
using System.IO;
using EscapeEngine;
using InhumanTools;
using SettingsSystem;
using UnityEngine;
using Xunit;

// The rules the core jobs rest on: progress branches and indexes, the settings store, the singleton, ads and items.
public class CoreRulesTests : TestWorld
{
    /// <summary>
    /// Reads a level's state by its index in the flat list of every level in every pack, so a
    /// single number can check states on both sides of a pack boundary.
    /// </summary>
    private static LevelState State(int fullIndex)
    {
        return PackConfigManager.Instance.GetFullLevelList()[fullIndex].CurrentLevelState;
    }

    /// <summary>
    /// CompleteLevel acts on the current pack and level, so both indexes are set first.
    /// </summary>
    private static void Complete(int pack, int level)
    {
        PackConfigManager.Instance.ActualPackIndex = pack;
        PackConfigManager.Instance.ActualLevelIndex = level;
        PackConfigManager.Instance.CompleteLevel();
    }

    [Fact]
    public void CompleteLevelOpensTheNextLevelOrTheOpenNextPacksFirstAndOnlyMarksTheLastOne()
    {
        PackConfigManager packs = PackConfigManager.Instance;
        // With pack index -1, CompleteLevel is expected to change nothing: level 0 stays open and
        // level 1 stays closed.
        packs.ActualPackIndex = -1;
        packs.CompleteLevel();
        Assert.Equal(new[] { LevelState.Level_Open, LevelState.Level_Close }, new[] { State(0), State(1) });

        Complete(0, 0);
        Assert.Equal(new[] { LevelState.Level_Complete, LevelState.Level_Open }, new[] { State(0), State(1) });
        // Level 2 can be completed before level 1, and completing level 1 afterwards must not turn
        // level 2 back to open.
        Complete(0, 2);
        Complete(0, 1);
        Assert.Equal(LevelState.Level_Complete, State(2));

        // Pack 1 is opened by hand, so completing level 7 (the last of pack 0) opens full index 8,
        // the first level of pack 1.
        packs.GetPackByIndex(1).IsPackOpen = true;
        Complete(0, 7);
        Assert.Equal(new[] { LevelState.Level_Complete, LevelState.Level_Open }, new[] { State(7), State(8) });

        // Pack 3 level 3 is full index 19, the last level of all: completing it only marks it, and
        // the closed level 18 stays closed.
        Complete(3, 3);
        Assert.Equal(LevelState.Level_Complete, State(19));
        Assert.Equal(LevelState.Level_Close, State(18));
    }

    [Fact]
    public void FullIndexesConvertToPackAndLevelAndBack()
    {
        PackConfigManager packs = PackConfigManager.Instance;
        // GetLevelByIndex reads the same flat list and returns null for -1 instead of throwing.
        Assert.Same(packs.GetFullLevelList()[10], packs.GetLevelByIndex(10));
        Assert.Null(packs.GetLevelByIndex(-1));
        // Pack 0 holds full indexes 0 to 7, so pack 1 level 2 is index 10. Scene Level11 also maps
        // to 10, one less than its number.
        Assert.Equal(10, packs.GetFullIndex(1, 2));
        Assert.Equal(10, packs.GetFullIndexBySceneName("Level11"));
        Assert.Equal(new[] { 1, 2 }, new[] { packs.GetPackIndexByFullIndex(10), packs.GetLevelIndexByFullIndex(10) });
        // Index 19 resolves to pack 3 level 3. With index 12 at pack 2 level 0, pack 2 covers 12
        // to 15 and pack 3 covers 16 to 19.
        Assert.Equal(new[] { 3, 3 }, new[] { packs.GetPackIndexByFullIndex(19), packs.GetLevelIndexByFullIndex(19) });

        // Both setters take the same full index 12, one for the pack and one for the level.
        // Together they give pack 2 level 0, and GetActualLevel then returns that same level
        // object.
        packs.SetActualPackByFullIndex(12);
        packs.SetActualIndexByFull(12);
        Assert.Equal(new[] { 2, 0 }, new[] { packs.ActualPackIndex, packs.ActualLevelIndex });
        Assert.Same(packs.GetFullLevelList()[12], packs.GetActualLevel());
    }

    [Fact]
    public void SettingsReadTheSavedFileElseTheResourceDefaultElseANewRecord()
    {
        string path = Path.Combine(Application.persistentDataPath, "Other");
        // Each call builds a fresh store over the same name and folder. It maps the UserPrefs key
        // and the two record types to resource names, so a second store shows what the first one
        // wrote.
        Func<Settings<UserSettings.Keys>> open = () => new Settings<UserSettings.Keys>("Other", path,
            new Dictionary<UserSettings.Keys, string> { { UserSettings.Keys.UserPrefs, "UserPrefs" } },
            new Dictionary<Type, string> { { typeof(UserPrefs), "UserPrefs" }, { typeof(GamePacks), "PackConfig" } });
        Settings<UserSettings.Keys> settings = open();

        // With no saved file, GamePacks comes from the PackConfig resource (four packs, the last
        // closed) and UserPrefs is a new record. Reading alone creates no folder.
        GamePacks packs = settings.Get<GamePacks>();
        Assert.Equal(4, packs.Packs.Count);
        Assert.False(packs.Packs[3].IsPackOpen);
        Assert.False(settings.Get<UserPrefs>(UserSettings.Keys.UserPrefs).WasRate);
        Assert.False(Directory.Exists(path));

        packs.Packs[3].IsPackOpen = true;
        settings.Set(packs);
        settings.Set(UserSettings.Keys.UserPrefs, new UserPrefs { WasRate = true, LastRateLevel = 7 });

        // The reopened store reads both changes back. The typed Get and the keyed Get return the
        // same UserPrefs object, so both paths share one record.
        Settings<UserSettings.Keys> reopened = open();
        Assert.True(reopened.Get<GamePacks>().Packs[3].IsPackOpen);
        Assert.Equal(7, reopened.Get<UserPrefs>().LastRateLevel);
        Assert.Same(reopened.Get<UserPrefs>(), reopened.Get<UserPrefs>(UserSettings.Keys.UserPrefs));
    }

    [Fact]
    public void SingletonTakesThePlacedComponentInitsItOnceAndReplacesADestroyedOne()
    {
        // The GameManager is added while its object is inactive and then activated. Instance must
        // return this placed component, and its init brings five SoundHandler objects.
        GameObject placed = Go("Managers", null, false);
        GameManager manager = placed.AddComponent<GameManager>();
        placed.SetActive(true);
        Assert.Same(manager, GameManager.Instance);
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<SoundHandler>().Length);

        // Once the placed one is destroyed, Instance builds a new object named GameManager, whose
        // own init adds five more handlers, ten in all.
        UnityEngine.Object.Destroy(placed);
        GameManager made = GameManager.Instance;
        Assert.NotSame(manager, made);
        Assert.Equal("GameManager", made.name);
        Assert.Equal(10, UnityEngine.Object.FindObjectsOfType<SoundHandler>().Length);
    }

    [Fact]
    public void AdsAreOffWhenAllPacksIsOwnedAndTheFlagTellsItsListeners()
    {
        // The banner is cleared first, so a null unit id after the menu switch shows that owning
        // AllPacks kept it from being shown again.
        MoPubAndroid.destroyBanner();
        Billing.Store.MarkPurchased("AllPacks");
        GameManager manager = GameManager.Instance;
        manager.SwitchToGameTransitionState(GameTransitionState.MainMenu);
        Assert.False(manager.bIsAdsEnabled);
        Assert.Null(MoPubAndroid.BannerAdUnitId);

        // Setting bIsAdsEnabled raises OnAdChanged once. A later switch to the main menu shows the
        // banner again with the configured MoPub key.
        int told = 0;
        manager.OnAdChanged += () => told++;
        manager.bIsAdsEnabled = true;
        Assert.Equal(1, told);
        manager.SwitchToGameTransitionState(GameTransitionState.MainMenu);
        Assert.Equal(ApplicationSettings.Get<AdsSettings>().MoPubAdKey, MoPubAndroid.BannerAdUnitId);
    }

    [Fact]
    public void ItemsAreCollectedWhenTheCountReachesTheTotal()
    {
        GameManager manager = GameManager.Instance;
        // IsItemCollected turns true exactly at the configured total; one item short it stays
        // false.
        int total = ApplicationSettings.Get<AppSettings>().CollectibleItemsCount;
        manager.CollectedItemsCount = total - 1;
        Assert.False(manager.IsItemCollected);
        manager.CollectedItemsCount = total;
        Assert.True(manager.IsItemCollected);
    }
}
