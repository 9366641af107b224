/*
 * Activates one assigned TouchTonnelObject and logs its ID name; an unassigned or null-equal
 * object is skipped, and Invoke still returns true.
 */
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class ActivateTouchTonnel : GameplayAction {
        [SerializeField]
        public TouchTonnelObject ActionObject;
        
        public override bool Invoke() {
            if (ActionObject != null && !ActionObject.Equals(null)) {
                Debug.Log("ACTION! Activate object: " + ActionObject.ID.Name);
                ActionObject.ActivateObject();
            }
            return true;
        }
    }
}
