/*
 * Shows an item slot as open or closed. Both states use the art_token sprite, and only the sign
 * sprite's visibility differs: it is enabled when open and disabled when closed.
 */
using UnityEngine;

/// <summary>
/// Item controller.
/// </summary>
public class ItemController : MonoBehaviour {
	
	[SerializeField]
	private UISprite ownItemSprite;
	
	[SerializeField]
	private UISprite signItemSprite;
	
	#region creation item
	public void OpenItem()
	{
		ownItemSprite.spriteName = "art_token";

		signItemSprite.enabled =  true;
	}
	
	public void CloseItem()
	{
		ownItemSprite.spriteName = "art_token";

		signItemSprite.enabled = false;
	}
	#endregion
	
	#region get
	public UISprite GetSignItemSprite()
	{
		return signItemSprite;
	}
	#endregion

}
