/*
 * Base for gameplay actions. ID creates a GOID for the game object once, on first read. By default
 * the data overload ignores its array and calls the plain Invoke.
 */
using UnityEngine;
using Utilities.GOID;

namespace EscapeEngine
{
    public abstract class GameplayAction : MonoBehaviour
    {
        private GOID _id;
        public GOID ID
        {
            get
            {
                if (_id == null)
                {
                    _id = new GOID(gameObject);
                }
                return _id;
            }
        }

        public virtual bool Invoke()
        {
            return true;
        }

        public virtual bool Invoke(object[] data)
        {
            return Invoke();
        }
    }
}
