/*
 * Sets the NGUI UIRoot manual height in Awake from the screen's height-to-width ratio. Ratios near
 * 16:10 or 16:9 get 1136, and everything else gets 1024.
 */
using UnityEngine;
using EscapeEngine;

namespace EscapeEngine.UILogic {
	public class UIController : MonoBehaviour {	
		private enum UIScreenHeight {
			Default	= 1024,
			iPhone5 = 1136
		}
		
		private enum DeviceScreeHeight {
			iPhone4 	= 960,
			iPhone5		= 1136,
			iPad2		= 1024,
			iPadRetina	= 2048
		}

		private static class DeviceScreeAspectRatio {
			public const float _4x3	= 1.3333334f;
			public const float _16x10	= 1.6f;
			public const float _16x9	= 1.7777778f;
			public const float _15x9	= 1.6666666f;	// Samsung Galaxy Tab
		}

		#region SERIALIZE VARIABLES
		[SerializeField] private UIAtlas[] refAtlases;
		#endregion

		// Use this for initialization
		void Awake () {
			UIRoot reUIRoot = GetComponent<UIRoot>();
			// Each enum value is itself the pixel height, so the cast gives 1024 or 1136 directly.
			reUIRoot.manualHeight = (int)AspectRatio;
		}

		private UIScreenHeight AspectRatio {
			get {
				// Each match band is the target ratio plus or minus 5% of itself. For example,
				// 16:9 accepts values from about 1.689 to 1.867.
				float epsilon = .05f;
				// The ratio is height over width. A 640x1136 portrait screen gives 1.775, which
				// falls in the 16:9 band and returns 1136. A landscape screen gives a ratio below
				// 1, matches no band and falls through to Default.
				float currentRatio = (float)Screen.height/(float)Screen.width;

				if (currentRatio < DeviceScreeAspectRatio._4x3 + DeviceScreeAspectRatio._4x3*epsilon &&
				    currentRatio > DeviceScreeAspectRatio._4x3 - DeviceScreeAspectRatio._4x3*epsilon) {
					return UIScreenHeight.Default;
				}
				else 
				if(currentRatio < DeviceScreeAspectRatio._16x10 + DeviceScreeAspectRatio._16x10*epsilon &&
				   currentRatio > DeviceScreeAspectRatio._16x10 - DeviceScreeAspectRatio._16x10*epsilon) {
					return UIScreenHeight.iPhone5;
				}
				else 
				if(currentRatio < DeviceScreeAspectRatio._16x9 + DeviceScreeAspectRatio._16x9*epsilon &&
				   currentRatio > DeviceScreeAspectRatio._16x9 - DeviceScreeAspectRatio._16x9*epsilon) {
					//iPhone 5
					return UIScreenHeight.iPhone5;
				}
				else {
					return UIScreenHeight.Default;
				}
			}
		}
	}
}
