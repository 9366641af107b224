/*
 * Moves an object by a relative offset: Position is added to the object's current Position rather
 * than replacing it, so repeated invocations accumulate; with no object, nothing moves.
 */
using System;
using EscapeEngine.Math;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class ChangeGameplayObjectPositionByAction : GameplayAction {
        [SerializeField]
        public GameplayObject ActionObject;
        
        [SerializeField]
        public Vector2i Position;
        
        public override bool Invoke() {
            if (ActionObject != null && !ActionObject.Equals(null)) {
                Debug.Log("ACTION! Change position by: " + ActionObject.ID.Name);
                ActionObject.Position += Position;
            }
            return true;
        }
    }
}
