using System;
using UnityEngine;

namespace Utilities.GOID
{
    /// <summary>
    /// Game object identifier: the object's path in the hierarchy and a stable hash of it.
    /// </summary>
    [Serializable]
    public class GOID
    {
        [SerializeField]
        private string _name;
        [SerializeField]
        private int _id;

        public GOID(GameObject gameObject)
        {
            _name = gameObject.name;
            for (Transform parent = gameObject.transform.parent; parent != null; parent = parent.parent)
            {
                _name = parent.name + "/" + _name;
            }
            _id = Hash(_name);
        }

        public string Name
        {
            get { return _name; }
        }

        public int ID
        {
            get { return _id; }
        }

        // FNV-1a: the same value in every run (string.GetHashCode is randomized per process)
        private static int Hash(string text)
        {
            uint hash = 2166136261;
            foreach (char c in text)
            {
                hash ^= c;
                hash *= 16777619;
            }
            return unchecked((int)hash);
        }
    }
}
