/*
 * Sets the sorting order from the chosen layer's enum value. It applies to a UIPanel on the same
 * object if present and otherwise to the ParticleSystem's renderer.
 */
using UnityEngine;


public class UILayerController : MonoBehaviour 
{
	[SerializeField]
	private LayerPosition currentLayer;
	
	/// <summary>
	/// Values run from 0 to 8 in declaration order, and a higher sorting order draws on top.
	/// </summary>
	public enum LayerPosition
	{
		baseLayer,											// 0
		baseLayerHigher,
		baseLayerTheHighest,
		popUpLayer,
		popUpLayerHigher,
		popUpLayerTheHighest,
		inventoryLayer,										// 6
		inventoryLayerHigher,
		UILayer												// 8
	}

	// Use this for initialization
	void Start ()
	{
		UIPanel uiPanel = this.gameObject.GetComponent<UIPanel>();
		if (uiPanel != null && !uiPanel.Equals(null))
		{
			uiPanel.sortingOrder = (int)currentLayer;
		}
		else
		{
			ParticleSystem system = this.gameObject.GetComponent<ParticleSystem>();
			system.renderer.sortingOrder = (int)currentLayer;
		}
	}

}
