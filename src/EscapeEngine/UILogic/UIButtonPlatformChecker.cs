/*
 * In Awake, deactivates the button's game object when its type is MoreGames or Facebook; Bonus
 * buttons stay active.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class UIButtonPlatformChecker : MonoBehaviour {
		public enum UIButtonType {
			btn_MoreGames,
			btn_Bonus,
			btn_Facebook,
		}
		/// <summary>
		/// Bonus is the default, so a button left unset in the inspector stays visible.
		/// </summary>
		public UIButtonType currentButtonType=UIButtonType.btn_Bonus;

		// Use this for initialization
		void Awake () {
			switch(currentButtonType){
				case UIButtonType.btn_Bonus: {
					break;
				}
				case UIButtonType.btn_MoreGames: {
					gameObject.SetActive(false);
					break;
				}
				case UIButtonType.btn_Facebook: {
					gameObject.SetActive(false);
					break;
				}
			}
		}
		
	}

}
