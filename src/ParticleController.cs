/*
 * Sets the particle renderer's sorting order from the chosen layer in Awake. On disable it
 * destroys the object by default; with removal off and hiding on, it instead stops, clears and
 * disables emission.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {
	public bool hideWhenDisable;
	public bool removeWhenDisable=true;
	[SerializeField] private LayerPosition	currentLayer=LayerPosition.baseLayerHigher;
	
	public enum LayerPosition {
		baseLayer=0,
		baseLayerHigher = 1,
		baseLayerTheHighest = 2,
		popUpLayer = 3,
		popUpLayerHigher = 4,
		popUpLayerTheHighest = 5,
		inventoryLayer = 6,
		inventoryLayerHigher = 7,
		UILayer = 8
	}
	// Use this for initialization
	private void Awake() {
		ParticleSystem po = gameObject.GetComponent<ParticleSystem>();
		// The sorting order is the enum's number; for example, popUpLayer gives 3.
		po.renderer.sortingOrder =  (int)currentLayer;

	}
	private void OnDisable() {
		ParticleSystem po = gameObject.GetComponent<ParticleSystem>();
		if(removeWhenDisable) Destroy(gameObject);
		else if(hideWhenDisable) {
			po.Stop();
			po.playOnAwake = false;
			po.enableEmission = false;
			po.Clear();
		}
	}
}
