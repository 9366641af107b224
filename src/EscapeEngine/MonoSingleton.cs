/*
 * A lazy per-type singleton for components. Instance returns the cached object; failing that, it
 * finds one in the scene; failing that, it creates a game object named after the type. Init runs
 * once per instance, whichever of Instance or Awake reaches it first.
 */
using UnityEngine;

namespace EscapeEngine
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance;

        private bool _wasInit;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                    // AddComponent runs Awake at once, and Awake already calls InitOnce, so
                    // _wasInit makes this second call a no-op.
                    _instance.InitOnce();
                }
                return _instance;
            }
        }

        private void Awake()
        {
            if (_instance == null)
            {
                // The first instance to wake claims the slot. Later instances keep running but are
                // not returned by Instance.
                _instance = (T)this;
                InitOnce();
            }
        }

        protected virtual void Init()
        {
        }

        private void InitOnce()
        {
            if (_wasInit)
            {
                return;
            }
            _wasInit = true;
            Init();
        }
    }
}
