/*
 * Turns on inverse touch handling through the static UICamera.IsInverseTouchActive flag, which
 * stays true until other code clears it.
 */
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class ActivateInverseCameraTouches : GameplayAction {
        public override bool Invoke() {
            Debug.Log("ACTION! Activate inverse touches on camera");
            UICamera.IsInverseTouchActive = true;
            return true;
        }
    }
}
