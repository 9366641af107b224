/*
 * Holds a pack entry's purchase type and its lock state. The bonus menu sets the state; here it is
 * only stored and read back.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class PackUIController : MonoBehaviour {
		#region PUBLIC_VARIABLES
		public PurchaseIDType purchaseType;
		#endregion

		#region PRIVATE_VARIABLES
		private UIPackState packState;
		#endregion

		public void SetPackState(UIPackState newState) {
			packState = newState;
		}

		public UIPackState GetPackState() {
			return packState;
		}
	}
}
