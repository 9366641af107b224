/*
 * Adds ActionObject, with this action's game object, to the Inventory singleton. When the
 * inventory is full it shows the full hint and returns false instead.
 */
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class AddToInventoryAction : GameplayAction {
        [SerializeField]
        public InventoryObject ActionObject;

        public override bool Invoke() {
            Inventory inventory = MonoSingleton<Inventory>.Instance;
            if (inventory.IsInventoryFull()) {
                inventory.ShowFullMentor();
                return false;
            }
            Debug.Log("ACTION! Add to inventory: " + ActionObject.ID.Name);
            inventory.AddObject(ActionObject, gameObject);
            return true;
        }
    }
}
