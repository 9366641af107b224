/*
 * Named gameplay object lists set in the inspector. GetGroup returns the first exact name match,
 * or null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine
{
    [Serializable]
    public class Group
    {
        public string Name;
        public List<GameplayObject> Members = new List<GameplayObject>();

        public override string ToString()
        {
            return Name;
        }
    }

    public class GroupManager : MonoBehaviour
    {
        [SerializeField]
        private List<Group> groups = new List<Group>();

        public Group GetGroup(string groupName)
        {
            return groups.Find(group => group.Name == groupName);
        }
    }
}
