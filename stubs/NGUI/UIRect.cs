// Stand-in for NGUI (Tasharen Entertainment): plain state, no rendering, no layout engine.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    [SerializeField] private float _alpha = 1f;

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = value; }
    }

    public void Update()
    {
        UpdateAnchors();
    }

    // No layout engine here: the anchor values are kept, nothing is moved.
    public void UpdateAnchors()
    {
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        leftAnchor.target = go.transform;
        leftAnchor.absolute = left;
        bottomAnchor.target = go.transform;
        bottomAnchor.absolute = bottom;
        rightAnchor.target = go.transform;
        rightAnchor.absolute = right;
        topAnchor.target = go.transform;
        topAnchor.absolute = top;
    }
}
