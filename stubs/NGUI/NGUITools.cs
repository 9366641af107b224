// Stand-in for NGUI (Tasharen Entertainment): the two helpers the game calls.
using UnityEngine;

public static class NGUITools
{
    public static bool GetActive(GameObject go)
    {
        return go != null && go.activeInHierarchy;
    }

    // A BoxCollider the size of the object's widget, centred on it.
    public static BoxCollider AddWidgetCollider(GameObject go)
    {
        BoxCollider box = go.GetComponent<BoxCollider>();
        if (box == null)
        {
            box = go.AddComponent<BoxCollider>();
        }
        UIWidget widget = go.GetComponent<UIWidget>();
        box.center = Vector3.zero;
        box.size = new Vector3(widget.width, widget.height, 0f);
        return box;
    }
}
