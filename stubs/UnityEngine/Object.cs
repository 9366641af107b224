// Stand-in for the Unity engine (UnityEngine.Object): names, Unity's "fake null" for destroyed objects,
// Destroy, DontDestroyOnLoad, Instantiate (deep copy of a hierarchy) and the Find* statics. No engine behind it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal string _name = string.Empty;
        internal bool _destroyed;

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject._name : _name; }
            set
            {
                if (this is Component)
                {
                    ((Component)this).gameObject._name = value;
                }
                else
                {
                    _name = value;
                }
            }
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return _destroyed;
            }
            return other is Object && this == (Object)other;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        private static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o._destroyed;
        }

        public static void Destroy(Object obj)
        {
            if (IsNull(obj) || (obj is GameObject && ((GameObject)obj)._destroying))
            {
                return;
            }
            if (obj is GameObject)
            {
                Scene.DestroyGameObject((GameObject)obj, true);
            }
            else if (obj is Component && !(obj is Transform))
            {
                // The component is destroyed at once in this stub, while Unity defers Destroy
                // until the end of the current frame.
                Component component = (Component)obj;
                Scene.Deactivate(component);
                if (component._awoken)
                {
                    Scene.SendLifecycle(component, "OnDestroy");
                }
                component._destroyed = true;
                component.gameObject._components.Remove(component);
            }
            else
            {
                obj._destroyed = true;
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null)
            {
                // Any GameObject is marked here, while Unity only honours DontDestroyOnLoad for
                // root objects.
                go._dontDestroyOnLoad = true;
            }
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject)
            {
                return Scene.Clone((GameObject)original);
            }
            if (original is Component)
            {
                Component source = (Component)original;
                GameObject copy = Scene.Clone(source.gameObject);
                int index = source.gameObject._components.IndexOf(source);
                return copy._components[index];
            }
            Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
            Scene.CopyFields(original, clone, new Dictionary<Object, Object>());
            clone.name = original.name + "(Clone)";
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return Scene.Find(type, false).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Scene.Find(typeof(T), false).Cast<T>().ToArray();
        }

        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = Scene.Find(type, true).ToList();
            Array array = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
            {
                array.SetValue(found[i], i);
            }
            return (Object[])array;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
