/*
 * Handles a tap on the all-packs offer. If packs 1 to 3 are open and ads are off, the tap only
 * refreshes the optional bonus menu. Otherwise it shows a loading alert and checks for internet.
 * It then either restores an ownership the store already reports or starts a new AllPacks
 * purchase. The success path and the restore path both unlock the three packs and disable ads; the
 * error and cancel callbacks only change the alert.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class AllInPackageUIClickController : MonoBehaviour {
		#region PUBLIC_VARIABLES
		public BonusMenuController		bonusMenu;
		public AllInPackageUIController	allIntUIController;
		public AlertUIController	alert;
		#endregion

		#region PRIVATE_VARIABLES
		private UIPackageInState packageState;
		#endregion

		#region GESTURE
		private void OnClick() {
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			if (IsAllPurchase()) {
				if(bonusMenu!=null) {
					bonusMenu.CheckSceneState();		
				}
				
			} 
			else {
				alert.purchaseType = PurchaseIDType.AllPacks;
				alert.SetAlertState(UIMiniMenuState.state_Loading);

				// StartPurchase runs only when the internet check succeeds; otherwise the alert
				// switches to the internet-error state.
				GameManager.Instance.IsInternetAvailable(StartPurchase,InternetErrorPurchaseCallback);
			}
		}
		#endregion

		/// <summary>
		/// The offer counts as fully owned only when packs 1, 2 and 3 are all open and ads are
		/// disabled; one locked pack, or ads still on, sends the tap to the purchase path.
		/// </summary>
		private bool IsAllPurchase() {
			if( PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen && 
				PackConfigManager.Instance.GetPackByIndex(2).IsPackOpen && 
				PackConfigManager.Instance.GetPackByIndex(3).IsPackOpen &&
				!GameManager.Instance.bIsAdsEnabled) {

				return true;
			}
			return false;
		}

		private void StartPurchase() {
			// Because && binds tighter than ||, this is true either when all four single items are
			// owned or when AllPacks alone is owned. In both cases the content is unlocked without
			// a new store purchase.
			if ( GameManager.Instance.IsItemPurchased(PurchaseIDType.Pack1) && GameManager.Instance.IsItemPurchased(PurchaseIDType.Pack2) && GameManager.Instance.IsItemPurchased(PurchaseIDType.Pack3) && GameManager.Instance.IsItemPurchased(PurchaseIDType.RemoveAds) || GameManager.Instance.IsItemPurchased(PurchaseIDType.AllPacks)) {
				
				alert.SetAlertState(UIMiniMenuState.state_Close);
				PackConfigManager.Instance.UnlockPack(1);
				PackConfigManager.Instance.UnlockPack(2);
				PackConfigManager.Instance.UnlockPack(3);
				GameManager.Instance.bIsAdsEnabled = false;

				if(bonusMenu!=null) {
					bonusMenu.CheckSceneState();		
				}
			}
			else {
				GameManager.Instance.PurchaseHelper.MakePurchase(PurchaseIDType.AllPacks,SuccessPurchase,ErrorPurchase,CancelCallback);
			}
		}
		private void CancelCallback() {
			alert.SetAlertState(UIMiniMenuState.state_Close);
		}
		
		private void InternetErrorPurchaseCallback() {
			alert.SetAlertState(UIMiniMenuState.state_InternetError);
		}
		
		/// <summary>
		/// Does the same unlocking as the already-owned branch of StartPurchase, and also shows the
		/// Purchased alert and marks the all-in UI as purchased.
		/// </summary>
		private void SuccessPurchase() {
			alert.purchaseType = PurchaseIDType.AllPacks;
			alert.SetAlertState(UIMiniMenuState.state_Purchased);
			
			allIntUIController.SetAllInPackageState(UIPackageInState.packageIn_Purchased);
			PackConfigManager.Instance.UnlockPack(1);
			PackConfigManager.Instance.UnlockPack(2);
			PackConfigManager.Instance.UnlockPack(3);
			GameManager.Instance.bIsAdsEnabled = false;

			if(bonusMenu!=null) {
				bonusMenu.CheckSceneState();		
			}
		}
		
		private void ErrorPurchase() {
			alert.SetAlertState(UIMiniMenuState.state_Error);
		}
	}
}
