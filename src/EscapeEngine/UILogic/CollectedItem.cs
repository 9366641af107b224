/*
 * Shows or hides the attached UISprite by setting its alpha to 0 when hideItem is true and to 1
 * when it is false.
 */
using System;
using UnityEngine;


namespace EscapeEngine.UILogic
{
	[RequireComponent(typeof(UISprite))]
	public class CollectedItem:MonoBehaviour
	{
		public void Hide(bool hideItem)
		{
			GetComponent<UISprite>().alpha = Convert.ToInt32(!hideItem);
		}
	}
}
