/*
 * Drives a pack tile's visuals, meaning the ribbon, the lock cross and the circle mask, from open
 * and complete flags. A tap on an open pack stores its index and loads the level select scene.
 */
using UnityEngine;
using EscapeEngine;
using EscapeEngine.UILogic;

namespace EscapeEngine.UILogic {
	public class UIPackItemController : MonoBehaviour {
		#region SERIALIZE_VARIABLES
		public UISprite	ribbonSprite;
		public UILabel		packNameLabel;
		public UISprite 	ribbonCloseCrossSprite;
		public UISprite 	circleMaskSprite;
		public UISprite 	gameImageSprite;
		#endregion

		#region PRIVATE_VARIABLES
		/// <summary>
		/// Awake applies the locked look until a caller passes the real state to SetItemState.
		/// </summary>
		private bool isOpen						= false;
		private bool isComplete					= false;
		
		private string txtOpenRibbonSpriteName = "ribbon_open";
		private string txtCloseRibbonSpriteName = "ribbon_close";

		private string txtCircleMaskCompleteSpriteName = "circle_mask_complete";
		private string txtCircleMaskOpenSpriteName = "circle_mask_open";

		private int	packIndex;
		#endregion

		#region PROPERTIES
		public int PackIndex {
			get {return packIndex;}	
			set {packIndex = value;}
		}
		#endregion

		// Use this for initialization
		void Awake () {
			SetItemState(false, false);
		}

		public void OnClick() {
			// Openness for the tap is read from PackConfigManager, not from isOpen, so taps follow
			// the config whatever the tile currently shows.
			if (!PackConfigManager.Instance.GetPackByIndex(packIndex).IsPackOpen) {
				return;
			}

			// The chosen pack index is stored on the shared PackConfigManager before the scene
			// load.
			PackConfigManager.Instance.ActualPackIndex = packIndex;

			Application.LoadLevel("SelectLevelMenu");
		}

		public string PackName {
			get {
				return packNameLabel.text;
			}
			set {
				
				packNameLabel.text = value;
			}
		}

		public void SetItemState(bool bIsOpen, bool bIsComplete) {
			isOpen = bIsOpen;
			
			isComplete = bIsComplete;
			// Open and complete gives the complete mask at full opacity. Open only gives the open
			// mask at 0.4. Locked gives the close ribbon, shows the cross and sets the open mask
			// to 0.1. isComplete is still stored when locked but changes nothing visible.
			if(isOpen) {
				ribbonSprite.spriteName = txtOpenRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = false;
				if(isComplete) {
					circleMaskSprite.spriteName = txtCircleMaskCompleteSpriteName;
					circleMaskSprite.alpha = 1f;
				}else {
					circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
					circleMaskSprite.alpha = 0.4f;
				}
			}else {
				ribbonSprite.spriteName = txtCloseRibbonSpriteName;
				ribbonCloseCrossSprite.enabled = true;
				circleMaskSprite.spriteName = txtCircleMaskOpenSpriteName;
				circleMaskSprite.alpha = 0.1f;
			}
		}

		public bool IsPackOpen() {
			return isOpen;
		}
		public bool IsPackComplete() {
			return isComplete;
		}
	}
}
