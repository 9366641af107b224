/*
 * Lock state of the all-in bundle entry on the bonus menu.
 */
namespace EscapeEngine.UILogic {
	public enum UIPackageInState {
		packageIn_Lock,
		packageIn_Purchased
	}
}
