// Stand-in for the Unity engine's scene: the live objects, the order of the engine messages
// (Awake, OnEnable, OnDisable, OnDestroy), destruction and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal static class Scene
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();

        private const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform._children.ToArray())
            {
                foreach (GameObject go in Tree(child.gameObject))
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> Find(Type type, bool includeInactive)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go._destroyed || go.IsAsset || (!includeInactive && !go.activeInHierarchy))
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                }
                foreach (Component c in go.GetComponents(type))
                {
                    yield return c;
                }
            }
        }

        /// <summary>Awake (once), then OnEnable when the component is enabled, for an object active in the scene.</summary>
        internal static void Activate(Component component)
        {
            if (component._destroyed || component.gameObject.IsAsset || !component.gameObject.activeInHierarchy)
            {
                return;
            }
            if (!component._awoken)
            {
                component._awoken = true;
                SendLifecycle(component, "Awake");
            }
            bool enabled = !(component is Behaviour) || ((Behaviour)component).enabled;
            if (enabled && !component._enableNotified && !component._destroyed && component.gameObject.activeInHierarchy)
            {
                component._enableNotified = true;
                SendLifecycle(component, "OnEnable");
            }
        }

        internal static void Deactivate(Component component)
        {
            if (component._enableNotified)
            {
                component._enableNotified = false;
                SendLifecycle(component, "OnDisable");
            }
        }

        internal static void SetTreeActive(GameObject root, bool active)
        {
            foreach (GameObject go in Tree(root).ToArray())
            {
                if (go._destroyed || go.activeInHierarchy != active)
                {
                    continue;
                }
                foreach (Component c in go._components.ToArray())
                {
                    if (active)
                    {
                        Activate(c);
                    }
                    else
                    {
                        Deactivate(c);
                    }
                }
            }
        }

        internal static void DestroyGameObject(GameObject root, bool notify)
        {
            GameObject[] tree = Tree(root).Where(go => !go._destroying).ToArray();
            foreach (GameObject go in tree)
            {
                go._destroying = true;
            }
            if (notify)
            {
                foreach (GameObject go in tree)
                {
                    foreach (Component c in go._components.ToArray())
                    {
                        Deactivate(c);
                    }
                }
                foreach (GameObject go in tree)
                {
                    foreach (Component c in go._components.ToArray())
                    {
                        if (c._awoken)
                        {
                            SendLifecycle(c, "OnDestroy");
                        }
                    }
                }
            }
            foreach (GameObject go in tree)
            {
                go._destroyed = true;
                go._components.ForEach(c => c._destroyed = true);
                Objects.Remove(go);
            }
            root.transform.SetParentRaw(null);
        }

        internal static void SendLifecycle(Component component, string message)
        {
            if (component is MonoBehaviour && !component._destroyed)
            {
                Send(component, message, null);
            }
        }

        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> Methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>Calls the named method (private ones and base classes' too) when the component has it.</summary>
        internal static void Send(Component component, string methodName, object value)
        {
            Tuple<Type, string> key = Tuple.Create(component.GetType(), methodName);
            MethodInfo method;
            if (!Methods.TryGetValue(key, out method))
            {
                for (Type t = component.GetType(); t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == methodName && m.GetParameters().Length <= 1)
                        .OrderByDescending(m => m.GetParameters().Length)
                        .FirstOrDefault();
                }
                Methods[key] = method;
            }
            if (method == null)
            {
                return;
            }
            // An exception from the called method reaches the caller with its own stack trace,
            // while Unity logs an exception thrown in such a message and goes on with the next
            // script.
            try
            {
                method.Invoke(component, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        #region Instantiate

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            foreach (GameObject go in Tree(copy).ToArray())
            {
                foreach (Component c in go._components.ToArray())
                {
                    Activate(c);
                }
            }
            return copy;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy._activeSelf = source._activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.transform.SetParentRaw(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                clone._gameObject = copy;
                copy._components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform._children)
            {
                CloneTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        /// <summary>
        /// Copies what Unity serializes: for the game's scripts the public and [SerializeField] fields,
        /// for the stand-ins' own components every field. References into the copied hierarchy are remapped.
        /// </summary>
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    if (IsCopied(field))
                    {
                        field.SetValue(target, CloneValue(field.GetValue(source), map));
                    }
                }
            }
        }

        private static bool IsCopied(FieldInfo field)
        {
            if (typeof(Delegate).IsAssignableFrom(field.FieldType) || (field.Attributes & FieldAttributes.NotSerialized) != 0)
            {
                return false;
            }
            if (field.DeclaringType.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            return (field.IsPublic || field.IsDefined(typeof(SerializeField), false)) && !field.IsInitOnly && IsSerializable(field.FieldType);
        }

        private static bool IsSerializable(Type type)
        {
            // Arrays of arrays and lists of lists count as serializable here, whereas Unity
            // serializes neither a jagged array nor a nested list, so such a field is copied here
            // but left out by Unity's Instantiate.
            if (type.IsArray)
            {
                return IsSerializable(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type)
                || (IsMarkedSerializable(type) && !type.IsInterface && !type.IsGenericType);
        }

        private static bool IsMarkedSerializable(Type type)
        {
            return (type.Attributes & TypeAttributes.Serializable) != 0;
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map)
        {
            // A struct is returned as it is, so object references inside a serializable struct
            // keep pointing into the original hierarchy, while Unity's Instantiate remaps those
            // too; a null reference to a serializable class also stays null here, whereas Unity's
            // serializer gives such a field a new instance.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            Object unityObject = value as Object;
            if (!ReferenceEquals(unityObject, null))
            {
                Object mapped;
                return map.TryGetValue(unityObject, out mapped) ? mapped : unityObject;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            // The copy keeps the value's runtime type, unlike Unity, which serializes a plain
            // field by its declared type and so turns an instance of a derived class into the base
            // class.
            if (IsMarkedSerializable(value.GetType()) && !(value is Delegate))
            {
                Type type = value.GetType();
                object copy = type.GetConstructor(AnyInstance, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }

        #endregion
    }
}
