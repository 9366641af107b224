using EscapeEngine;
using EscapeEngine.UILogic;
using EscapeEngine.UILogic.UIManagers;
using UnityEngine;
using Xunit;

public class LevelFlowTests : TestWorld
{
    private GameObject _menus;
    private UIGamePlayPanelControllerWithRate _panel;
    private GameplayOptionsMenuController _options;
    private HelpMenuController _help;
    private HowToPlayMenuController _howTo;
    private RateMenuController _rate;

    // A level scene: the gameplay panel, and the level's popups as children of the GameMenuController.
    private void Level(int pack, int level)
    {
        Ui();
        PackConfigManager.Instance.ActualPackIndex = pack;
        PackConfigManager.Instance.ActualLevelIndex = level;
        _menus = Go("GameMenu", null, false);
        _menus.AddComponent<GameMenuController>();
        _options = Go("GameplayOptionsMenu", _menus, false).AddComponent<GameplayOptionsMenuController>();
        _help = Go("HelpMenu", _menus, false).AddComponent<HelpMenuController>();
        _howTo = Go("HowToPlayMenu", _menus, false).AddComponent<HowToPlayMenuController>();
        _rate = Go("RateMenu", _menus, false).AddComponent<RateMenuController>();
        Go("LockNextLevelMenu", _menus, false).AddComponent<LockNextLevelMenuController>();
        Go("ScarabsStatus", _menus, false);
        Go("WinGameMenu", _menus, false);
        _menus.SetActive(true);
        _panel = Go("GameplayPanel").AddComponent<UIGamePlayPanelControllerWithRate>();
        Host.Frame();
    }

    private bool Shown(string popup) => _menus.transform.Find(popup).gameObject.activeSelf;

    private static LoadLevelAction Exit(string levelName)
    {
        LoadLevelAction action = Go("Exit").AddComponent<LoadLevelAction>();
        action.LevelName = levelName;
        return action;
    }

    private static LevelState StateOf(int fullIndex) => PackConfigManager.Instance.GetFullLevelList()[fullIndex].CurrentLevelState;

    private static PackConfigManager Packs => PackConfigManager.Instance;

    // Three visible tiles and the sliding one, each a ScrollItemUIController with its sprites and label.
    private static GameObject[] Tiles<TView, TClick>(GameObject root, WalkthroughsPrefabsController prefabs)
        where TView : ScrollItemUIController where TClick : Component
    {
        GameObject[] tiles = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            tiles[i] = Go("Tile" + i, root);
            tiles[i].transform.localPosition = new Vector3(-250f + 250f * i, 0f, 0f);
            TView view = tiles[i].AddComponent<TView>();
            Set(view, "stateSprite", Go("State", tiles[i]).AddComponent<UISprite>());
            Set(view, "backgroundSprite", Go("Background", tiles[i]).AddComponent<UISprite>());
            Set(view, "captionLabel", Go("Caption", tiles[i]).AddComponent<UILabel>());
            tiles[i].AddComponent<TClick>();
        }
        Set(prefabs, "prefabLevelList", new[] { tiles[0], tiles[1], tiles[2] });
        Set(prefabs, "additionalLevelPrefab", tiles[3]);
        return tiles;
    }

    // What a tile shows: state, background sprite, caption.
    private static string Shows(GameObject tile)
    {
        ScrollItemUIController view = tile.GetComponent<ScrollItemUIController>();
        return Get<UISprite>(view, "stateSprite").spriteName + " " + Get<UISprite>(view, "backgroundSprite").spriteName
            + " " + Get<UILabel>(view, "captionLabel").text;
    }

    private SelectLevelMenuController _select;
    private GameObject[] _tiles;

    private void SelectLevelMenu()
    {
        Ui();
        GameObject root = Go("SelectLevelMenu", null, false);
        _select = root.AddComponent<SelectLevelMenuController>();
        _select.levelUIController = root.AddComponent<SelectLevelPrefabsController>();
        _tiles = Tiles<LevelUIController, LevelUIClickController>(root, _select.levelUIController);
        _select.leftButton = Go("Left", root);
        _select.rightButton = Go("Right", root);
        root.SetActive(true);
        Host.Frame();
    }

    [Fact]
    public void J3_InLevelMenu_ButtonsOpenPopups_BackCloses_StandaloneScenesLoad()
    {
        Level(0, 0);

        _panel.OnSettingsButtonClick();
        Assert.True(Shown("GameplayOptionsMenu"));
        _options.OnHowToPlayButtonClick();
        Assert.False(Shown("GameplayOptionsMenu"));
        Assert.True(Shown("HowToPlayMenu"));
        _howTo.OnBackButtonClick();
        Assert.False(Shown("HowToPlayMenu"));
        Assert.True(Shown("GameplayOptionsMenu"));
        _options.OnButtonBackClick();
        Assert.False(Shown("GameplayOptionsMenu"));

        _panel.OnHintButtonClick();
        Assert.True(Shown("HelpMenu"));
        _help.OnLaterButtonClick();
        Assert.False(Shown("HelpMenu"));
        _panel.OnItemButtonClick();
        Assert.True(Shown("ScarabsStatus"));
        Host.Frame();
        Assert.Equal("", Application.loadedLevelName);

        // A menu that is no popup of the level is loaded as its scene.
        _panel.OnSettingsButtonClick();
        _options.OnBonusButtonClick();
        Host.Frame();
        Assert.Equal("BonusMenu", Application.loadedLevelName);
        Assert.Equal("GameplayOptionsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);

        // Without a GameMenuController the same buttons load the standalone scenes, and back loads the level.
        Go("GameplayPanel").AddComponent<UIGamePlayPanelController>().OnHintButtonClick();
        Host.Frame();
        Assert.Equal("HelpMenu", Application.loadedLevelName);
        Go("GameplayOptionsMenu").AddComponent<GameplayOptionsMenuController>().OnButtonBackClick();
        Host.Frame();
        Assert.Equal("Level1", Application.loadedLevelName);
    }

    [Fact]
    public void J4_SelectLevel_TilesShowStates_ArrowsMoveByOneAndHideAtEnds_OnlyAnOpenLevelLoads()
    {
        Packs.UnlockPack(1);
        SelectLevelMenu();
        Assert.Equal("item_Open Level1 Level 1", Shows(_tiles[0]));
        Assert.Equal("item_Close Level2 Level 2", Shows(_tiles[1]));
        Assert.False(_select.leftButton.activeSelf);
        Assert.True(_select.rightButton.activeSelf);

        while (_select.rightButton.activeSelf)
        {
            _select.OnRightButtonClick();
        }
        Assert.Equal(17, _select.levelUIController.StartPrefabIndex);
        Assert.Equal("item_Close Level20 Level 20", Shows(_tiles[2]));
        Assert.True(_select.leftButton.activeSelf);
        for (int i = 0; i < 9; i++)
        {
            _select.OnLeftButtonClick();
        }
        Assert.Equal(8, _select.levelUIController.StartPrefabIndex);
        Assert.True(_select.rightButton.activeSelf);
        Assert.Equal("item_Open Level9 Level 9", Shows(_tiles[0]));

        _tiles[1].SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("", Application.loadedLevelName);
        GameManager.Instance.IsSecretRoom = true;
        _tiles[0].SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("Level9", Application.loadedLevelName);
        Assert.Equal(1, Packs.ActualPackIndex);
        Assert.Equal(0, Packs.ActualLevelIndex);
        // A tile tapped after the secret room starts a normal level: winning it completes it.
        GameManager.Instance.LevelHelper.WinLevel();
        Assert.Equal(LevelState.Level_Complete, StateOf(8));
    }

    [Fact]
    public void SelectLevel_StartsAtTheForcedLevelOnce()
    {
        GameManager.Instance.forcedUIStartLevelIndex = 12;
        SelectLevelMenu();
        Assert.Equal(12, _select.levelUIController.StartPrefabIndex);
        Assert.Equal("item_Close Level13 Level 13", Shows(_tiles[0]));
        Assert.True(_select.leftButton.activeSelf);
        Assert.Equal(0, GameManager.Instance.forcedUIStartLevelIndex);
    }

    [Fact]
    public void SelectLevel_SecretRoom_LoadsWhenAllItemsAreCollected_ElseItemCollectionStatus()
    {
        SelectLevelMenu();
        GameManager.Instance.CollectedItemsCount = 20;
        _select.OnSecretRoomButtonClick();
        Host.Frame();
        Assert.Equal("SecretRoom", Application.loadedLevelName);
        Assert.True(GameManager.Instance.IsSecretRoom);

        GameManager.Instance.CollectedItemsCount = 19;
        _select.OnSecretRoomButtonClick();
        Host.Frame();
        Assert.Equal("ItemCollectionStatus", Application.loadedLevelName);
        Assert.Equal("SelectLevelMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom]);
    }

    [Fact]
    public void J9_NextLevel_CompletesTheLevel_ShowsAnAd_LoadsTheNextBehindTheLoadingAlert()
    {
        Level(0, 0);
        int ads = MoPubAndroid.InterstitialRequests;

        Exit("[Next Level]").Invoke();

        Assert.Equal(LevelState.Level_Complete, StateOf(0));
        Assert.Equal(LevelState.Level_Open, StateOf(1));
        Assert.Equal(ads + 1, MoPubAndroid.InterstitialRequests);
        Assert.True(Object.FindObjectOfType<LoadingScreenController>().gameObject.activeSelf);
        Assert.Equal(1, Packs.ActualLevelIndex);
        Host.Frame();
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void NextLevel_AtAPacksEnd_LockNextLevelMenuWhileTheNextPackIsClosed_ElseItsFirstLevel()
    {
        Packs.UnlockPack(1);
        Level(1, 3);

        Exit("[Next Level]").Invoke();
        Assert.True(Shown("LockNextLevelMenu"));
        Assert.Equal(LevelState.Level_Complete, StateOf(11));
        Assert.Equal(LevelState.Level_Close, StateOf(12));

        Packs.UnlockPack(2);
        Exit("[Next Level]").Invoke();
        Host.Frame();
        Assert.Equal("Level13", Application.loadedLevelName);
        Assert.Equal(2, Packs.ActualPackIndex);
        Assert.Equal(0, Packs.ActualLevelIndex);
    }

    [Fact]
    public void NextLevel_AfterTheGamesLastLevel_OpensWinGameMenu()
    {
        Level(3, 3);
        Exit("[Next Level]").Invoke();
        Assert.True(Shown("WinGameMenu"));
        Assert.Equal(LevelState.Level_Complete, StateOf(19));
    }

    [Fact]
    public void NextLevel_WithoutAnActualLevel_FailsToStartMenu()
    {
        Level(0, -1);
        Exit("[Next Level]").Invoke();
        Host.Frame();
        Assert.Equal("StartMenu", Application.loadedLevelName);
    }

    [Fact]
    public void WinGameFlag_InTheSecretRoom_CompletesNoLevel()
    {
        Level(0, 0);
        GameManager.Instance.IsSecretRoom = true;
        Exit("[Win all Game]").Invoke();
        Assert.True(Shown("WinGameMenu"));
        Assert.Equal(LevelState.Level_Open, StateOf(0));
    }

    [Fact]
    public void NamedLevel_LoadsOnlyWhenOpen_LockMenuWhenItsPackIsClosed()
    {
        Level(0, 0);
        Exit("Level9").Invoke();
        Assert.True(Shown("LockNextLevelMenu"));
        Exit("Level5").Invoke();
        Host.Frame();
        Assert.Equal("StartMenu", Application.loadedLevelName);

        Level(0, 0);
        Exit("Level2").Invoke();
        Host.Frame();
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void RatePrompt_AtPack0Level3_OpensBeforeLeaving_SkipThenLoads_NotAgainOnceRated()
    {
        Level(0, 3);
        Exit("[Next Level]").Invoke();
        Assert.True(Shown("RateMenu"));
        Assert.Equal(3, UIGamePlayPanelControllerWithRate.LastRatedLevel);
        Host.Frame();
        Assert.Equal("", Application.loadedLevelName);

        _rate.OnSkipButtonClick();
        Assert.False(Shown("RateMenu"));
        Host.Frame();
        Assert.Equal("Level5", Application.loadedLevelName);

        Level(0, 3);
        Assert.False(GameManager.Instance.NeedRate);
    }

    [Fact]
    public void J14_Help_WatchVideoWhenOnline_InternetAlertWhenNot()
    {
        Level(1, 2);
        AlertUIController alert = ((GameObject)Object.Instantiate(Resources.Load(GameConstants.AlertPrefabName, typeof(GameObject))))
            .GetComponent<AlertUIController>();
        Set(_help, "alert", alert);
        _panel.OnHintButtonClick();

        Host.InternetReachability = NetworkReachability.NotReachable;
        _help.OnWatchButtonClick();
        Assert.Equal(UIMiniMenuState.state_InternetError, Get<UIMiniMenuState>(alert, "menuState"));
        Assert.True(Shown("HelpMenu"));

        Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        _help.OnWatchButtonClick();
        Assert.Equal(10, GameManager.Instance.CurrentVideoIndex);
        Assert.Equal("HelpMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
        Host.Frame();
        Assert.Equal("WatchVideoMenu", Application.loadedLevelName);
    }

    [Fact]
    public void J14_Walkthroughs_TilesShowStatesAndTheSecretRoomSlot_SlideAndOpenTheVideo()
    {
        Packs.ActualPackIndex = 0;
        Packs.ActualLevelIndex = 0;
        Packs.CompleteLevel();
        Ui();
        GameObject root = Go("WalkthroughsMenu", null, false);
        WalkthroughsMenuController menu = root.AddComponent<WalkthroughsMenuController>();
        menu.walkUIController = root.AddComponent<WalkthroughsPrefabsController>();
        GameObject[] tiles = Tiles<WalkthroughsUIController, WalkthroughsUIClickController>(root, menu.walkUIController);
        Set(menu.walkUIController, "useAnimation", true);
        menu.leftButton = Go("Left", root);
        menu.rightButton = Go("Right", root);
        root.SetActive(true);
        Host.Frame();
        Assert.Equal("item_Complete Level1 Level 1", Shows(tiles[0]));
        Assert.Equal("item_Open Level2 Level 2", Shows(tiles[1]));
        Assert.Equal("item_Close Level3 Level 3", Shows(tiles[2]));

        // The sliding tile brings level 4 in from the right and takes the last place.
        menu.OnRightButtonClick();
        Assert.Equal("item_Close Level4 Level 4", Shows(tiles[3]));
        Host.Frame(0.5f);
        Assert.Equal(-250f, tiles[1].transform.localPosition.x);
        Assert.Equal(250f, tiles[3].transform.localPosition.x);

        while (menu.rightButton.activeSelf)
        {
            menu.OnRightButtonClick();
            Host.Frame(0.5f);
        }
        GameObject[] shown = Get<GameObject[]>(menu.walkUIController, "prefabLevelList");
        Assert.Equal("item_Lock SecretRoom Secret Room", Shows(shown[2]));
        shown[0].SendMessage("OnClick");
        shown[2].SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("", Application.loadedLevelName);

        GameManager.Instance.CollectedItemsCount = 20;
        shown[2].SendMessage("OnClick");
        Host.Frame();
        Assert.Equal("WatchVideoMenu", Application.loadedLevelName);
        Assert.Equal(20, GameManager.Instance.CurrentVideoIndex);
        Assert.Equal("WalkthroughsMenu", GameManager.Instance.lastTransition[TransitionMenuType.transition_WatchVideo]);
    }
}
