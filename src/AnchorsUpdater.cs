/*
 * On Awake, refreshes this object's UIPanel, recomputes its anchors, then refreshes again so
 * anchored layout is current.
 */
using UnityEngine;

public class AnchorsUpdater : MonoBehaviour 
{
    void Awake ()
    {
	    UIPanel panel = this.gameObject.GetComponent<UIPanel>();

        if( panel != null && !( panel.Equals( null ) ) )
        {
            panel.Update();
            panel.UpdateAnchors();
            panel.Update();
        } 
	}
}
