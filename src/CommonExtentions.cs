/*
 * Extension methods on Unity components that find components by an interface type argument: each
 * calls Unity's Type-based lookup and casts the result, so a missing component gives null, and the
 * array variants copy the returned list into a typed array.
 */
using UnityEngine;

public static class CommonExtentions 
{
    public static I GetInterfaceComponent<I>(this Component c) where I : class
    {
        return c.GetComponent(typeof(I))as I;
    }

    public static I[] GetInterfaceComponents<I>(this Component c) where I : class
    {
        return ConvertToArray<I>(c.GetComponents(typeof(I)));
    }

    public static I[] GetInterfaceComponentsInChildren<I>(this Component c) where I : class
    {
        return c.GetInterfaceComponentsInChildren<I>(false);
    }

    public static I[] GetInterfaceComponentsInChildren<I>(this Component c, bool includeInactive) where I : class
    {
        return ConvertToArray<I>(c.GetComponentsInChildren(typeof(I), includeInactive));
    }

    private static T[] ConvertToArray<T>(System.Collections.IList list)
    {
        T[] array = new T[list.Count];
        list.CopyTo(array, 0);
        return array;
    }
}
