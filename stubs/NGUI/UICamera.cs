// Stand-in for NGUI (Tasharen Entertainment): the static touch state only; the host (or a test) sets it
// before it sends OnPress/OnDrag/OnClick with SendMessage.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta
    }

    public class MouseOrTouch
    {
        public Vector2 pos;
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    // Not in stock NGUI: the project's own copy added it (set by the inverse-touch gameplay actions).
    public static bool IsInverseTouchActive;
    public static Camera currentCamera;
    public static int currentTouchID = -1;
    public static MouseOrTouch currentTouch;
    public static Vector3 lastWorldPosition;
}
