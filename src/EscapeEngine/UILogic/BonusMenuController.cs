/*
 * Bonus menu that, on Start, marks each pack entry bought or locked from PackConfigManager. The
 * all-in bundle counts as bought only when packs 1 to 3 are open and ads are off. The back button
 * returns to the target stored for the bonus transition. It switches menus in the same scene when
 * a menu controller exists, or else loads that target as a scene.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class BonusMenuController : MonoBehaviour {
		#region SERIALIZE_VARIABLES
		[SerializeField] private PackUIController[] packs;
		[SerializeField] private AllInPackageUIController allInPackage;
		#endregion

		// Use this for initialization
		void Start () {
			CheckSceneState();
		}

		public void CheckSceneState() {
			foreach (PackUIController pack in packs) {
				if (PackConfigManager.Instance.GetPackByIndex(GetPackIndex(pack.purchaseType)).IsPackOpen) {
					pack.SetPackState(UIPackState.pack_Purchased);
				}
				else {
					pack.SetPackState(UIPackState.pack_Lock);
				}
			}

			// Three open packs are not enough alone; ads must also be disabled.
			if (PackConfigManager.Instance.GetPackByIndex(1).IsPackOpen && 
				PackConfigManager.Instance.GetPackByIndex(2).IsPackOpen && 
				PackConfigManager.Instance.GetPackByIndex(3).IsPackOpen &&
				!GameManager.Instance.bIsAdsEnabled) {
				allInPackage.SetAllInPackageState(UIPackageInState.packageIn_Purchased);
			}
			else {
				allInPackage.SetAllInPackageState(UIPackageInState.packageIn_Lock);
			}
		}

		public void OnBackButtonClick() {
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			if (GameManager.Instance.GameMenuController != null) {
				// MakeTransition loads a scene itself when no child menu has that name.
				GameManager.Instance.GameMenuController.MakeTransition(GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
			}
			else {
				Application.LoadLevel(GameManager.Instance.lastTransition[TransitionMenuType.transition_Bonus]);
			}
		}

		/// <summary>
		/// Pack1 gives 1 and Pack2 gives 2. Every other type, not only Pack3, gives 3.
		/// </summary>
		private int GetPackIndex(PurchaseIDType purchaseType) {
			switch (purchaseType) {
				case PurchaseIDType.Pack1:
					return 1;
				case PurchaseIDType.Pack2:
					return 2;
				default:
					return 3;
			}
		}
	}
}
