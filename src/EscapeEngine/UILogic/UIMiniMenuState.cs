/*
 * States of a mini menu, from closed through loading to purchased or error.
 */
namespace EscapeEngine.UILogic {
	public enum UIMiniMenuState {
		state_Close,
		state_Loading,
		state_Purchased,
		state_Error,
		state_InternetError
	}
}
