/*
 * Shows or hides the ad banner background based on whether the game manager reports ads enabled.
 * It re-applies the sprite's anchors whenever the manager raises its ad-changed event. OnEnable
 * refreshes the state straight away, and OnDestroy removes the subscription.
 */
using UnityEngine;
using System;
using EscapeEngine;

public class AdPanelController : MonoBehaviour {
    public UISprite adBanerBG;

    private GameManager manager;
   
	
	private bool wasInit;

	// Use this for initialization
	void Start () {
		Init();
	}

	void OnEnable() {
		Init();
		UpdateAdState();
	}
	
	void OnDestroy() {
        if (manager != null&&!manager.Equals(null)) {
			manager.OnAdChanged -= UpdateAdState;
		}
	}
	
	private void Init() {
		// Both Start and OnEnable call Init, so this flag keeps the handler from being subscribed
		// twice.
		if (wasInit) {
			return;
		}

		manager=GameManager.Instance;
		manager.OnAdChanged+=UpdateAdState;
		wasInit=true;
	}
	
	private void UpdateAdState() {		
		if(manager.bIsAdsEnabled) {
            adBanerBG.topAnchor.absolute = 98;
            adBanerBG.bottomAnchor.absolute = -3;
            adBanerBG.enabled = true;
            adBanerBG.UpdateAnchors();
		}else {
            adBanerBG.topAnchor.absolute = -1;
            adBanerBG.bottomAnchor.absolute = -3;
            adBanerBG.UpdateAnchors();
		    adBanerBG.enabled = false;
		}
	}
}
