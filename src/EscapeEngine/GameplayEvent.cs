/*
 * Input kinds a GameplayOperation can react to when clicked.
 */
namespace EscapeEngine
{
    public enum GameplayEvent
    {
        LeftClick,
        AnyClick,
        ClickWithInventoryObject,
        ClickWithGameplayObject
    }
}
