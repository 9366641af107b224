/*
 * List item view. The state enum's name becomes the state sprite's name, and the background sprite
 * and caption are set directly.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
	public class ScrollItemUIController : MonoBehaviour
	{
		[SerializeField]
		private UISprite stateSprite;
		[SerializeField]
		private UISprite backgroundSprite;
		[SerializeField]
		private UILabel captionLabel;

		public void SetItemState(UIScrollItemState state)
		{
			stateSprite.spriteName = state.ToString();
		}

		public void SetBackgroundImage(string spriteName, bool p)
		{
			backgroundSprite.spriteName = spriteName;
		}

		public void SetItemCaption(string caption)
		{
			captionLabel.text = caption;
		}
	}
}
