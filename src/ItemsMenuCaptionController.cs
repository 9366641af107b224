/*
 * Each time the object is enabled, sets the label to the items_collected text if the item is
 * collected, otherwise to the buy_to_unlock text.
 */
using UnityEngine;
using EscapeEngine;

public class ItemsMenuCaptionController : MonoBehaviour {

	void OnEnable()
	{
		if (MonoSingleton<GameManager>.Instance.IsItemCollected)
		{
			gameObject.GetComponent<UILabel>().text = Localization.Get("items_collected");
		}
		else
		{
			gameObject.GetComponent<UILabel>().text = Localization.Get("buy_to_unlock");
		}
	}
}
