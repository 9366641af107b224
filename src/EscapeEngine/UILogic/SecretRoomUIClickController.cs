/*
 * Records BonusMenu as the return target for the secret-room transition. It then enters SecretRoom
 * if the item collection is complete, or otherwise goes to ItemCollectionStatus, using the
 * GameMenuController transition when one exists and a direct scene load when not.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class SecretRoomUIClickController : MonoBehaviour {
		public BonusMenuController bonusMenu;
		
		#region GESTURE
		private void OnClick() {
			GameManager.Instance.AudioManager.PlaySound("Tap the screen");

			GameManager.Instance.lastTransition[TransitionMenuType.transition_SecretRoom] = "BonusMenu";
			
			if(GameManager.Instance.IsItemCollected) {
				GameManager.Instance.IsSecretRoom = true;
				Application.LoadLevel("SecretRoom");
			}else {
				
				if(GameManager.Instance.GameMenuController != null) {
					GameManager.Instance.GameMenuController.MakeTransition("ItemCollectionStatus");
				}else {
					Application.LoadLevel("ItemCollectionStatus");
				}
				
			}
			
		}
		#endregion
        
		}
}
