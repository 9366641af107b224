using EscapeEngine;
using EscapeEngine.UILogic;
using SettingsSystem;
using UnityEngine;
using Xunit;

public class StoreTests : TestWorld
{
    private BonusMenuController _menu;
    private PackUIController[] _packs = new PackUIController[3];
    private AllInPackageUIController _allIn;
    private AlertUIController _alert;

    // The BonusMenu scene: the three pack tiles, the all-in tile and the alert they share.
    private void BonusMenu()
    {
        Ui();
        _alert = ((GameObject)Object.Instantiate(Resources.Load("Alerts/AlertPrefab", typeof(GameObject)))).GetComponent<AlertUIController>();
        _alert.gameObject.SetActive(false);
        GameObject root = Go("BonusMenu", null, false);
        _menu = root.AddComponent<BonusMenuController>();
        PurchaseIDType[] types = { PurchaseIDType.Pack1, PurchaseIDType.Pack2, PurchaseIDType.Pack3 };
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = Go(types[i].ToString(), root);
            _packs[i] = tile.AddComponent<PackUIController>();
            _packs[i].purchaseType = types[i];
            PackUIClickController click = tile.AddComponent<PackUIClickController>();
            click.bonusMenu = _menu;
            click.pUIController = _packs[i];
            click.alert = _alert;
        }
        _allIn = Go("AllIn", root).AddComponent<AllInPackageUIController>();
        AllInPackageUIClickController allInClick = _allIn.gameObject.AddComponent<AllInPackageUIClickController>();
        allInClick.bonusMenu = _menu;
        allInClick.allIntUIController = _allIn;
        allInClick.alert = _alert;
        Set(_menu, "packs", _packs);
        Set(_menu, "allInPackage", _allIn);
        root.SetActive(true);
        Host.Frame();
    }

    private UIMiniMenuState AlertState => Get<UIMiniMenuState>(_alert, "menuState");

    private static bool PackOpen(int index) => PackConfigManager.Instance.GetPackByIndex(index).IsPackOpen;

    [Fact]
    public void J12_LockedPackTap_StoreAnswersUnpaid_ErrorAlertAndPackStaysLocked()
    {
        BonusMenu();
        Assert.Equal(UIPackState.pack_Lock, _packs[0].GetPackState());
        Assert.Equal(UIPackageInState.packageIn_Lock, _allIn.GetPackageInState());

        _packs[0].SendMessage("OnClick");

        Assert.Equal(UIMiniMenuState.state_Error, AlertState);
        Assert.True(_alert.gameObject.activeSelf);
        Assert.Equal(PurchaseIDType.Pack1, _alert.purchaseType);
        Assert.Equal(UIPackState.pack_Lock, _packs[0].GetPackState());
        Assert.False(PackOpen(1));
    }

    [Fact]
    public void OwnedPack_IsRestoredWithoutBuying_ThenItsTileOpensSelectLevelAtItsFirstLevel()
    {
        Billing.Store.MarkPurchased("Pack2");
        BonusMenu();

        _packs[1].SendMessage("OnClick");
        Assert.Equal(UIMiniMenuState.state_Close, AlertState);
        Assert.False(_alert.gameObject.activeSelf);
        Assert.True(PackOpen(2));
        Assert.Equal(UIPackState.pack_Purchased, _packs[1].GetPackState());
        Assert.Equal(UIPackState.pack_Lock, _packs[0].GetPackState());

        _packs[1].SendMessage("OnClick");
        Host.Frame();
        Assert.Equal(12, GameManager.Instance.forcedUIStartLevelIndex);
        Assert.Equal("SelectLevelMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Offline_LockedPackTap_ShowsTheInternetAlert()
    {
        BonusMenu();
        Host.InternetReachability = NetworkReachability.NotReachable;

        _packs[2].SendMessage("OnClick");

        Assert.Equal(UIMiniMenuState.state_InternetError, AlertState);
        Assert.False(PackOpen(3));
    }

    [Fact]
    public void AllInPackage_UnlocksPacksAndTurnsAdsOff_OnlyWhenOwned()
    {
        BonusMenu();
        _allIn.SendMessage("OnClick");
        Assert.Equal(UIMiniMenuState.state_Error, AlertState);
        Assert.False(PackOpen(1) || PackOpen(2) || PackOpen(3));
        Assert.True(GameManager.Instance.bIsAdsEnabled);

        MoPubController.ShowBanner();
        Billing.Store.MarkPurchased("AllPacks");
        _allIn.SendMessage("OnClick");
        Assert.Null(MoPubAndroid.BannerAdUnitId);
        Assert.Equal(UIMiniMenuState.state_Close, AlertState);
        Assert.True(PackOpen(1) && PackOpen(2) && PackOpen(3));
        Assert.False(GameManager.Instance.bIsAdsEnabled);
        Assert.Equal(UIPackageInState.packageIn_Purchased, _allIn.GetPackageInState());
        Assert.All(_packs, p => Assert.Equal(UIPackState.pack_Purchased, p.GetPackState()));
    }

    [Fact]
    public void BackButton_ReturnsToTheMenuThatOpenedBonus()
    {
        BonusMenu();
        GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus] = "OptionsMenu";

        _menu.OnBackButtonClick();
        Host.Frame();

        Assert.Equal("OptionsMenu", Application.loadedLevelName);
    }

    private static int StartMenuThenWinLevel()
    {
        MoPubController.HideBanner();
        int requests = MoPubAndroid.InterstitialRequests;
        Go("StartMenu").AddComponent<StartMenuController>();
        Host.Frame();
        GameManager.Instance.LevelHelper.WinLevel();
        return MoPubAndroid.InterstitialRequests - requests;
    }

    [Fact]
    public void J13_AdsOn_BannerOnMainMenuAndInterstitialOnAWonLevel()
    {
        Assert.Equal(1, StartMenuThenWinLevel());
        Assert.Equal(ApplicationSettings.Get<AdsSettings>().MoPubAdKey, MoPubAndroid.BannerAdUnitId);
        Assert.False(MoPubAndroid.IsBannerHidden);
    }

    [Fact]
    public void AdsOff_RemoveAdsOwned_NoBannerAndNoInterstitial()
    {
        Billing.Store.MarkPurchased("RemoveAds");

        Assert.Equal(0, StartMenuThenWinLevel());
        Assert.Null(MoPubAndroid.BannerAdUnitId);
    }

    [Fact]
    public void AdPanel_AnchorsFollowOnAdChanged()
    {
        GameObject panel = Go("AdPanel", null, false);
        UISprite background = Go("AdBackground", panel).AddComponent<UISprite>();
        panel.AddComponent<AdPanelController>().adBanerBG = background;
        panel.SetActive(true);
        Assert.Equal(98, background.topAnchor.absolute);
        Assert.True(background.enabled);

        GameManager.Instance.bIsAdsEnabled = false;

        Assert.Equal(-1, background.topAnchor.absolute);
        Assert.False(background.enabled);
    }
}
