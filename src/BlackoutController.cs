/*
 * Shows one shared blackout sprite while at least one caller wants it, using a request counter.
 * Each SetEnableBlackout(true) adds one request and each false removes one, and the sprite is
 * enabled only while the count is above zero. The sprite is built lazily from the UI/BlackoutPanel
 * resource and rebuilt when the cached one has been destroyed.
 */
using UnityEngine;
using EscapeEngine;

public static class BlackoutController
{
    private static int _blackoutCounter = 0;
    
    private static UISprite _blackoutSprite = null;

    private static UISprite BlackoutSprite
    {
        get
        {
            // Equals(null) is also true for a destroyed Unity object, for example after a scene
            // change, so the panel is rebuilt instead of using a dead reference.
            if ( ( _blackoutSprite == null ) || _blackoutSprite.Equals( null ) )
            {
                var goPrefab = (GameObject) Object.Instantiate( Resources.Load( "UI/BlackoutPanel", typeof(GameObject) ) );
                _blackoutSprite = goPrefab.GetComponentInChildren<UISprite>();
                var go = GameObject.Find( "UI Root" );
                // The panel goes under the first child of UI Root, and the sprite is anchored to
                // UI Root with zero offsets so it covers the root's area.
                goPrefab.transform.parent = go.transform.GetChild( 0 );
                _blackoutSprite.transform.localPosition = Vector3.zero;
                goPrefab.transform.localPosition = Vector3.zero;
                _blackoutSprite.SetAnchor( go, 0, 0, 0, 0 );
            }

            return _blackoutSprite;
        }
    }

    public static void SetEnableBlackout( bool enabled )
    {
        if ( enabled )
        {
            _blackoutCounter++;
        }
        else
        {
            _blackoutCounter--;
        }
        SetActiveBlackoutIfNeed();
    }

    /// <summary>
    /// Moves the sprite's own GameObject, not the panel, under parentObject before counting, so the
    /// blackout sits in that object's hierarchy.
    /// </summary>
    public static void SetEnableBlackout( bool enabled, GameObject parentObject )
    {
        if ( !BlackoutSprite.gameObject.transform.parent.Equals( parentObject.transform ) )
        {
            BlackoutSprite.gameObject.transform.parent = parentObject.transform;
        }
        SetEnableBlackout( enabled );
    }

    private static void SetActiveBlackoutIfNeed()
    {
        if ( _blackoutCounter > 0 )
        {
            BlackoutSprite.enabled = true;
        }
        else
        {
            // Clamps an overdrawn count. For example, count 0 plus one disable gives -1, which is
            // reset to 0, so the next enable shows the blackout at once.
            _blackoutCounter = 0;
            BlackoutSprite.enabled = false;
        }
    }
}
