/*
 * Stores the all-packs offer state so other code can read it back, and sets the text of an
 * optional caption label.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class AllInPackageUIController : MonoBehaviour {
		#region SERIALIZE_VARIABLES
		[SerializeField] public UILabel caption;
		#endregion

		#region PRIVATE_VARIABLES
		private UIPackageInState packageInState;
		#endregion

	
		// Use this for initialization
		void Start () {
		}
		
		public void SetAllInPackageState(UIPackageInState newState) {
			packageInState = newState;
			switch(newState) {
				case UIPackageInState.packageIn_Lock:
					break;
				case UIPackageInState.packageIn_Purchased:
					break;
			}
		}
		
		public UIPackageInState GetPackageInState() {
			return packageInState;
		}
		
		public void SetCaption(string strCaption)
		{
			// If no caption label is assigned, the call does nothing instead of failing.
			if (caption != null)
			{
				caption.text = strCaption; 
			}
		}
	}
}
