/*
 * Tags a panel in the inspector with one gameplay menu kind, exposed read-only through
 * CurrentGameplayType.
 */
using UnityEngine;

public class GameplayPanelType : MonoBehaviour 
{
    public enum GameplayType
    {
        /// <summary>
        /// The first member, so a serialized field left unset reads as Default.
        /// </summary>
        Default, 
        GameplayOptionsMenu, 
        BonusMenu,
        HelpMenu, 
        HowToPlayMenu,
        ItemCollectionsStatus,
        MoreGamesMenu,
        RateMenu,
        WalkthroughsMenu
    }
    
    [SerializeField]
    private GameplayType _gameplayType;

    public GameplayType CurrentGameplayType
    {
        get { return _gameplayType; }
    }
}
