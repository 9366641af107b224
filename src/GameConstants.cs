/// <summary>
/// Shared string constants for scene names, panel names and prefab paths, flags, saved-parameter
/// keys, folder names, object names, audio names and other values, grouped by region.
/// </summary>
public class GameConstants
{
    #region Scene
    /// <summary>
    /// const values are copied into calling code at compile time, so a changed value reaches code
    /// in other assemblies only after they are rebuilt.
    /// </summary>
    public const string SceneStartMenu = "StartMenu";
    public const string SceneSelectLevel = "SelectLevelMenu";
    public const string SceneBonusMenu = "BonusMenu";
    public const string SceneOptionsMenu = "OptionsMenu";
    public const string SceneGameplayOptionsMenu = "GameplayOptionsMenu";
    public const string SceneHowToPlayMenu = "HowToPlayMenu";
    public const string SceneMoreGamesMenu = "MoreGamesMenu";
    public const string SceneHelpMenu = "HelpMenu";
    public const string SceneRateMenu = "RateMenu";
    public const string SceneWalkthroughsMenu = "WalkthroughsMenu";
    public const string SceneWatchVideoMenu = "WatchVideoMenu";
    public const string SceneItemCollectionStatus = "ItemCollectionStatus";
    public const string SceneSecretRoom = "SecretRoom";
    #endregion

    #region Panels
    public const string PanelLockNextLevelMenu = "LockNextLevelMenu";
    public const string PanelWinGameMenu = "WinGameMenu";

    public const string PanelScarabsStatus = "ScarabsStatus";

    /// <summary>
    /// static readonly rather than const: read at run time, so these cannot appear where a constant
    /// expression is required, such as a switch case label or an attribute argument.
    /// </summary>
    public static readonly string RateMePrefabPath = "RateMe/RateMeUI";
    public static readonly string RateMeCloseAction = "CloseAndContinueGame";
    public static readonly string AlertPrefabName = "Alerts/AlertPrefab";
    public static readonly string FacebookSharingPrefabName = "Alerts/FacebookResultPrefab";
    #endregion

    #region Other string
    public const string SceneNextLevelFlag = "[Next Level]";
    public const string SceneCompleteGameFlag = "[Win all Game]";
    public const string FlagRateMeInScene = "RateMeInScene";
    #endregion

    #region Folder
    #region BaseSaveParamaters
    public const string kId = "ID";
    public const string kState = "State";
    public const string kPosition = "Position";
    public const string kRotation = "Rotation";
    public const string kActive = "Active";
    public const string kVisible = "Visible";
    #endregion

    public const string kInventoryFolder = "Inventory";

    public const string kInventoryObjectsFolder = "InventoryObjects";
    public const string kGameplayObjectsFolder = "GameplayObjects";
    public const string kMinigamesFolder = "Minigames";

    public const string kProfileFolder = "Profile";
    #endregion

    #region Object names
    public const string kGameplayObjectName = "Gameplay_Object";
    public const string kInventoryObjectName = "Inventory_Object";
    public const string kNodeObjectName = "Node";

    public static readonly string ItemSignPrefabPath = "GamePrefabs/ItemSignPrefab";
    #endregion

    #region Audio names
    public const string BackgroundSound = "loop1";
    public const string TapSFX = "Tap the screen";
    #endregion

    #region Other
    public static readonly string kYouTubePrefix = "http://youtu.be/";

    public static readonly string kLevelIconName = "IconLevel";
    #endregion
}
