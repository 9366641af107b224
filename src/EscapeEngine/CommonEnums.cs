/*
 * Enumerations shared across the engine for menu transitions, game state, purchases and per-level
 * state; the CommonEnums class itself is empty.
 */
namespace EscapeEngine
{
	public class CommonEnums
	{
		
	}

	public enum TransitionMenuType
	{
		transition_Bonus,
		transition_MoreGamesAndroid,
		transition_HowToPlay,
		transition_Walkthroughs,
		transition_Rate,
		transition_WatchVideo,
		transition_SecretRoom
	}

	public enum GameTransitionState
	{
		MainMenu
	}

	public enum PurchaseIDType
	{
		Pack1,
		Pack2,
		Pack3,
		AllPacks,
		RemoveAds,
		BuyItem
	}

	/// <summary>
	/// PackConfigManager uses Level_Close, Level_Open and Level_Complete to track progress.
	/// </summary>
	public enum LevelState
	{
		Level_Lock,
		Level_Close,
		Level_Open,
		Level_Complete,
		Level_Hidden
	}
}
