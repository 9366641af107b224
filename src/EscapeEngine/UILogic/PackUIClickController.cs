/*
 * Handles a tap on a single pack tile. A purchased pack sets the forced start level to that pack's
 * first entry and loads SelectLevelMenu. An unpurchased pack shows a loading alert and checks for
 * internet. It then restores an ownership the store already reports, or buys the pack's product,
 * with callbacks that update the alert and the tile.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class PackUIClickController : MonoBehaviour {

		#region PUBLIC_VARIABLES
		public BonusMenuController	bonusMenu;
		public PackUIController	pUIController;
		public AlertUIController	alert;
		#endregion

		#region PRIVATE_VARIABLES
		private PurchaseIDType purchaseType;
		private UIPackState packState;
		#endregion
	
		// Use this for initialization
		void Start () {
			// The purchase type is copied from the tile once, in Start; later changes to
			// pUIController.purchaseType are not seen here.
			purchaseType = pUIController.purchaseType;
		}
		
		#region GESTURE
		private void OnClick() {
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			if(pUIController.GetPackState() == UIPackState.pack_Purchased) {
				switch(purchaseType) {
					case PurchaseIDType.Pack1:
						// Pack n maps to GetFullIndex(n, 0). Any other purchase type leaves
						// forcedUIStartLevelIndex unchanged but still loads the scene.
						GameManager.Instance.forcedUIStartLevelIndex =  PackConfigManager.Instance.GetFullIndex(1,0);
						break;
					case PurchaseIDType.Pack2:
						GameManager.Instance.forcedUIStartLevelIndex =  PackConfigManager.Instance.GetFullIndex(2,0);
						break;
					case PurchaseIDType.Pack3:
						GameManager.Instance.forcedUIStartLevelIndex =  PackConfigManager.Instance.GetFullIndex(3,0);
						break;
					default:
						break;
				}
				Application.LoadLevel("SelectLevelMenu");
			}
			else {
				alert.purchaseType = purchaseType;
				alert.SetAlertState(UIMiniMenuState.state_Loading);
				
				GameManager.Instance.IsInternetAvailable(StartPurchased,InternetErrorPurchaseCallback);
			}
		}
		#endregion

		private void StartPurchased() {
			// When the store already lists the item as owned, the pack is unlocked and the alert
			// closed without a new purchase.
			if ( GameManager.Instance.IsItemPurchased(purchaseType)) {
				
				alert.SetAlertState(UIMiniMenuState.state_Close);
				PackConfigManager.Instance.UnlockPack(purchaseType);

				if(bonusMenu!=null) {
					bonusMenu.CheckSceneState();		
				}
			}
			else {
				GameManager.Instance.PurchaseHelper.MakePurchase(purchaseType,SuccessPurchaseCallback,ErrorPurchaseCallback,CancelCallback);
			}
		}
		
		private void CancelCallback() {
			alert.SetAlertState(UIMiniMenuState.state_Close);
		}

		private void InternetErrorPurchaseCallback() {
			alert.SetAlertState(UIMiniMenuState.state_InternetError);
		}

		/// <summary>
		/// Setting the tile to purchased makes the next tap open the level menu instead of starting
		/// another purchase.
		/// </summary>
		private void SuccessPurchaseCallback() {
			alert.SetAlertState(UIMiniMenuState.state_Purchased);
			pUIController.SetPackState(UIPackState.pack_Purchased);

			PackConfigManager.Instance.UnlockPack(purchaseType);

			if(bonusMenu!=null) {
				bonusMenu.CheckSceneState();		
			}
			Debug.Log("Seccess purchase in Pack");

		}

		private void ErrorPurchaseCallback() {
			Debug.Log("Error purchase in Pack");
			alert.SetAlertState(UIMiniMenuState.state_Error);
		}
	}
}
