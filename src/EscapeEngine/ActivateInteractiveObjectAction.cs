/*
 * A serializable gameplay action that activates either one InteractiveObject or every member of a
 * named group looked up through LevelGroupManager, logging each activation. Unassigned or
 * null-equal targets are passed over, and Invoke returns true in every case.
 */
using System;
using UnityEngine;

namespace EscapeEngine {
    [Serializable]
    public class ActivateInteractiveObjectAction : GameplayAction {
        [SerializeField]
        public InteractiveObject ActionObject;

        [SerializeField]
        public bool IsGroupAction;

        [SerializeField]
        public string GroupName;

        [SerializeField]
        public GroupManager LevelGroupManager;

        public override bool Invoke() {
            if (!IsGroupAction) {
                if (ActionObject != null && !ActionObject.Equals(null)) {
                    Debug.Log("ACTION! Activate object: " + ActionObject.ID.Name);
                    ActionObject.ActivateObject();
                }
            } else {
                // Group mode reads only GroupName and LevelGroupManager and ignores ActionObject;
                // a null or null-equal member is skipped without stopping the loop.
                Group group = LevelGroupManager.GetGroup(GroupName);
                for (int i = 0; i < group.Members.Count; i++ ) {
                    GameplayObject member = group.Members[i];
                    if (member != null && !member.Equals(null)) {
                        Debug.Log("ACTION! Activate object: " + member.ID.Name);
                        member.ActivateObject();
                    }
                }
            }
            return true;
        }
    }
}
