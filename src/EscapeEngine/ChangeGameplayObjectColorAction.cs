/*
 * Sets the color of an object's WidgetComponent to Colour. When no object is assigned, or it
 * equals null, Invoke changes nothing but still returns true.
 */
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class ChangeGameplayObjectColorAction : GameplayAction {
        [SerializeField]
        public GameplayObject ActionObject;

        [SerializeField]
        public Color Colour;

        public override bool Invoke() {
            if (ActionObject == null || ActionObject.Equals(null)) {
                return true;
            }
            Debug.Log("ACTION! Change color: " + ActionObject.ID.Name);
            ActionObject.WidgetComponent.color = Colour;
            return true;
        }
    }
}
