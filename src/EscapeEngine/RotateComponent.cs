/*
 * Rotates its GameplayObject during a drag by adding up how much the pointer's angle around the
 * object changes, scaled by rotateCoef, on top of the rotation held when the press began. OnPress
 * resets the running total, and OnDrag updates it on each move from the same touch.
 */
using UnityEngine;

namespace EscapeEngine
{
    [RequireComponent(typeof(GameplayObject))]
    public class RotateComponent : MonoBehaviour
    {

        Plane mPlane;

        Vector3 mTargetPos;
        Vector3 mLastPos;

        [SerializeField]
        private float rotateCoef = 1f;

        int mTouchID;
        bool mPressed;
        Transform _transform;
        Camera camera;
        GameplayObject _gameplayObject;

        int _startRotation;
        float _startDeltaRotation;

        float _oldRot_z;

        void Start()
        {
            _gameplayObject = GetComponent<GameplayObject>();
            // Finds the camera by the GameObject name "Camera"; Find returns null if no object has
            // that name.
            camera = GameObject.Find("Camera").GetComponent<Camera>();
            _transform = transform;
        }

        void OnPress(bool pressed)
        {
            if (enabled && NGUITools.GetActive(gameObject))
            {
                if (pressed)
                {
                    if (!mPressed)
                    {
                        _startRotation = _gameplayObject.Rotation;
                        _startDeltaRotation = 0f;
                        // Marks that no angle has been seen yet during this press.
                        _oldRot_z = float.MaxValue;
                        mTouchID = UICamera.currentTouchID;
                        mPressed = true;

                        // Create the plane to drag along
                        Transform trans = UICamera.currentCamera.transform;
                        mPlane = new Plane(trans.rotation * Vector3.back, UICamera.lastWorldPosition);
                    }
                }
                else if (mPressed && mTouchID == UICamera.currentTouchID)
                {
                    mPressed = false;
                }
            }
        }

        void OnDrag(Vector2 delta)
        {
            if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject))
            {
                UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

                // Create the plane to drag along
                Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
                float dist = 0f;

                if (mPlane.Raycast(ray, out dist))
                {
                    // Direction from the object to the pointer in world space, found through the
                    // named camera; the plane raycast above only decides whether the event is
                    // handled.
                    Vector3 offset = camera.ScreenToWorldPoint(UICamera.currentTouch.pos) - _transform.position;
                    offset.Normalize();
                    float rot_z = Mathf.Atan2(offset.y, offset.x) * Mathf.Rad2Deg;
                    if (_oldRot_z == float.MaxValue)
                    {
                        // The first drag event uses its own angle as the previous one, so it adds
                        // no rotation.
                        _oldRot_z = rot_z;
                    }
                    // If the previous and current angles have opposite signs, the previous one is
                    // negated. Example: previous 170 and current -175 make previous -170, a step
                    // of -5 degrees.
                    _oldRot_z *= Mathf.Sign(_oldRot_z) * Mathf.Sign(rot_z);
                    _startDeltaRotation += (rot_z - _oldRot_z) * rotateCoef;
                    // The running total stays a float, so fractional steps add up before the sum
                    // is truncated to whole degrees.
                    int newRot = _startRotation + (int)_startDeltaRotation;
                    _gameplayObject.Rotation = newRot;
                    _oldRot_z = rot_z;
                }
            }
        }
    }
}
