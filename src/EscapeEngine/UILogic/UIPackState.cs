/*
 * Lock state of one pack entry on the bonus menu.
 */
namespace EscapeEngine.UILogic {
	public enum UIPackState {
		pack_Lock,
		pack_Purchased
	}
}
