/*
 * Scroll item states. Each name also serves as a sprite name in ScrollItemUIController.
 */
namespace EscapeEngine.UILogic
{
	public enum UIScrollItemState
	{
		item_Lock,
		item_Close,
		item_Open,
		item_Complete,
		item_Hidden
	}
}
