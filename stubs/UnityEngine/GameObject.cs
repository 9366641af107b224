// Stand-in for the Unity engine (UnityEngine.GameObject): a named node with components, activity,
// tags and layers, component lookup (interfaces too), SendMessage and the static Find functions.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;
        internal bool _dontDestroyOnLoad;
        internal bool _destroying;
        private readonly Transform _transform;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _transform = new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Scene.Objects.Add(this);
        }

        /// <summary>
        /// Any string is taken as a tag; Unity throws for a tag the project does not define.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        /// <summary>
        /// Any int is kept, unlike Unity, which allows only layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get { return _activeSelf && (_transform.parent == null || _transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsAsset
        {
            get { return _transform.root.gameObject._isAsset; }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            _activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Scene.SetTreeActive(this, value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            // Only the first type of each RequireComponent is added, though Unity's attribute can
            // name three.
            foreach (RequireComponent require in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(require.m_Type0) == null)
                {
                    AddComponent(require.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component._gameObject = this;
            _components.Add(component);
            if (activeInHierarchy)
            {
                Scene.Activate(component);
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return _components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c._destroyed);
        }

        public T[] GetComponents<T>() where T : Component
        {
            return GetComponents(typeof(T)).Cast<T>().ToArray();
        }

        public Component[] GetComponents(Type type)
        {
            return _components.Where(c => type.IsInstanceOfType(c) && !c._destroyed).ToArray();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray();
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in Scene.Tree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents(type));
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Inactive objects are searched too; Unity returns only components on active objects.
        /// </summary>
        public T GetComponentInParent<T>() where T : Component
        {
            for (Transform t = _transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in _components.ToArray())
            {
                if (component is MonoBehaviour && !component._destroyed)
                {
                    Scene.Send(component, methodName, value);
                }
            }
        }

        /// <summary>
        /// The name is matched whole, unlike Unity, which treats a name with "/" as a path.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.Objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy && !go.IsAsset);
        }

        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Scene.Objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy && !go.IsAsset);
        }
    }
}
