/*
 * Moves its GameplayObject with a touch or mouse drag on a plane facing the camera, and stops it
 * against colliders on layer 8 instead of letting it pass through them. OnPress captures the touch
 * and builds the drag plane. OnDrag turns each pointer move into a world offset scaled by
 * dragCoef. Before the new position is written, four directional probes cast a row of rays from
 * the box collider's edges in the direction of motion and clamp each axis to the nearest hit.
 * Start must run first, because the probes use the collider size and ray spacing it caches.
 */
using UnityEngine;

namespace EscapeEngine
{
    [RequireComponent(typeof(GameplayObject))]
    public class DragComponent : MonoBehaviour
    {
        /// <summary>
        /// Each side probe casts this many steps plus one rays, so 9 rays are spread evenly along a
        /// collider edge.
        /// </summary>
        const int _raycastCount = 8;                            //count of raycast steps
        /// <summary>
        /// Bit mask that selects only layer 8 for the probe rays.
        /// </summary>
        const int _layerMask = 1 << 8;                          //Interact Layer

        Plane mPlane;
        Vector3 mTargetPos;
        Vector3 mLastPos;

        [SerializeField]
        private float dragCoef = 1f;

        int mTouchID;
        bool mStarted;
        bool mPressed;
        /// <summary>
        /// How far inside the collider edge each probe ray begins; the probes subtract it back out
        /// of the hit distance.
        /// </summary>
        float _xInternalOffset, _yInternalOffset;               //Internal offset for raycast
        /// <summary>
        /// Narrows the spread of probe rays to 98% of the edge, so the outer rays sit just inside
        /// the corners.
        /// </summary>
        float _scaleRaycastBoxColliderSize = 0.98f;             //Scale for Box Collider

        /// <summary>
        /// Spacing between neighbouring probe rays along a collider edge, in world units.
        /// </summary>
        Vector2 _raycastStep;
        Vector2 _localBoxColliderSize;
        Vector2 _localBoxColliderCenter;

        Transform _transform;
        /// <summary>
        /// Position at the start of the current drag step; every probe ray starts from it.
        /// </summary>
        Vector3 _oldPos;
        GameplayObject _gameplayObject;

        void Start()
        {
            _gameplayObject = GetComponent<GameplayObject>();
            // The explicit cast throws if the attached collider is not a BoxCollider.
            BoxCollider bc = (BoxCollider)collider;
            _transform = transform;

            // Collider size multiplied by the world scale, so all later probe maths works in world
            // units.
            _localBoxColliderSize = new Vector2(bc.size.x * _transform.lossyScale.x,bc.size.y * _transform.lossyScale.y);
            _localBoxColliderCenter = new Vector2(bc.center.x * _transform.lossyScale.x, bc.center.y * _transform.lossyScale.y);
            
            //Set raycast step
            _raycastStep.x = _localBoxColliderSize.x / _raycastCount;
            // Example: a world height of 2 gives a step of 0.25, so vertical ray offsets run -1,
            // -0.75 … 1 before the 0.98 narrowing.
            _raycastStep.y = _localBoxColliderSize.y / _raycastCount;
            
            _oldPos = _transform.position;

            // Ten local units converted to world units by the object's scale.
            _xInternalOffset = 10f * _transform.lossyScale.x;
            _yInternalOffset = 10f * _transform.lossyScale.y;
        }

        /// <summary>
        /// Casts rays rightward from points along the right edge, keeps the shortest hit and
        /// returns it minus the inset, which is the free gap beyond the edge. Each ray starts
        /// _xInternalOffset inside the edge and reaches rayDistance past it. Example: an inset of
        /// 0.1 and a nearest hit at 0.35 give a gap of 0.25. Returns false when no ray hits, and
        /// distance is then infinite. The other three probes mirror this for their own edge and
        /// direction.
        /// </summary>
        private bool RightInteract(Vector3 startPos, float rayDistance, out float distance)
        {
            RaycastHit hit;
            float bufDist, minDist = float.PositiveInfinity;
            for (int i = 0; i <= _raycastCount; i++)
            {
                // x lies on the right edge minus the inset; y walks from the bottom of the edge to
                // the top in _raycastStep increments, scaled by 0.98.
                Vector3 start = startPos + new Vector3(_localBoxColliderSize.x / 2 - _xInternalOffset, (_raycastStep.y * i - _localBoxColliderSize.y / 2) * _scaleRaycastBoxColliderSize, 0f);
                if (PhysicsExtentions.Raycast(_transform, start, Vector3.right, out hit, rayDistance + _xInternalOffset, _layerMask, Color.red))
                {
                    bufDist = hit.distance;
                    if (minDist > bufDist)
                    {
                        minDist = bufDist;
                    }
                }
            }
            distance = minDist - _xInternalOffset;
            return minDist == float.PositiveInfinity ? false : true;
        }
        /// <summary>
        /// Mirror of RightInteract for the left edge, casting in the negative x direction.
        /// </summary>
        private bool LeftInteract(Vector3 startPos, float rayDistance, out float distance)
        {
            RaycastHit hit;
            float bufDist, minDist = float.PositiveInfinity;
            for (int i = 0; i <= _raycastCount; i++)
            {
                Vector3 start = startPos + new Vector3(-_localBoxColliderSize.x / 2 + _xInternalOffset, (_raycastStep.y * i - _localBoxColliderSize.y / 2) * _scaleRaycastBoxColliderSize, 0f);
                if (PhysicsExtentions.Raycast(_transform, start, -Vector3.right, out hit, rayDistance + _xInternalOffset, _layerMask, Color.green))
                {
                    bufDist = hit.distance;
                    if (minDist > bufDist)
                    {
                        minDist = bufDist;
                    }
                }
            }
            distance = minDist - _xInternalOffset;
            return minDist == float.PositiveInfinity ? false : true;
        }

        /// <summary>
        /// Same scheme along the top edge, stepping across x and using the y inset.
        /// </summary>
        private bool UpInteract(Vector3 startPos, float rayDistance, out float distance)
        {
            RaycastHit hit;
            float bufDist, minDist = float.PositiveInfinity;
            for (int i = 0; i <= _raycastCount; i++)
            {
                Vector3 start = startPos + new Vector3((_raycastStep.x * i - _localBoxColliderSize.x / 2) * _scaleRaycastBoxColliderSize, _localBoxColliderSize.y / 2 - _yInternalOffset, 0f);
                if (PhysicsExtentions.Raycast(_transform, start, Vector3.up, out hit, rayDistance + _yInternalOffset, _layerMask, Color.green))
                {
                    bufDist = hit.distance;
                    if (minDist > bufDist)
                    {
                        minDist = bufDist;
                    }
                }
            }
            distance = minDist - _yInternalOffset;
            return minDist == float.PositiveInfinity ? false : true;
        }
        private bool DownInteract(Vector3 startPos, float rayDistance, out float distance)
        {

            RaycastHit hit;
            float bufDist, minDist = float.PositiveInfinity;
            for (int i = 0; i <= _raycastCount; i++)
            {
                Vector3 start = startPos + new Vector3((_raycastStep.x * i - _localBoxColliderSize.x / 2) * _scaleRaycastBoxColliderSize, -_localBoxColliderSize.y / 2 + _yInternalOffset, 0f);
                if (PhysicsExtentions.Raycast(_transform, start, -Vector3.up, out hit, rayDistance + _yInternalOffset, _layerMask, Color.red))
                {
                    bufDist = hit.distance; 
                    if (minDist > bufDist)
                    {
                        minDist = bufDist;
                    }
                }
            }
            distance = minDist - _yInternalOffset;
            return minDist == float.PositiveInfinity ? false : true;
        }

        /// <summary>
        /// Clearing mStarted means the first move after re-enabling is treated as a zero offset.
        /// </summary>
        void OnDisable() { mStarted = false; }

        /// <summary>
        /// Only the first press is captured: its touch id is recorded and a camera-facing plane is
        /// built through the press point. A release counts only when it comes from that same touch.
        /// </summary>
        void OnPress(bool pressed)
        {
            if (enabled && NGUITools.GetActive(gameObject))
            {
                if (pressed)
                {
                    if (!mPressed)
                    {
                        mTouchID = UICamera.currentTouchID;
                        mPressed = true;
                        // Reset so that the first OnDrag only records mLastPos instead of jumping
                        // by the distance from a stale point.
                        mStarted = false;
                        CancelMovement();
                        CancelSpring();

                        // Create the plane to drag along
                        Transform trans = UICamera.currentCamera.transform;
                        // The normal is the camera's back vector, so the plane faces the camera
                        // and passes through the world point under the press.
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
            // Only the touch that started the press can move the object.
            if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject))
            {
                UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

                // Create the plane to drag along
                Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
                float dist = 0f;

                // Projects the pointer onto the drag plane; if the ray misses the plane, this
                // event is ignored.
                if (mPlane.Raycast(ray, out dist))
                {
                    Vector3 currentPos = ray.GetPoint(dist);
                    // World movement since the previous event, scaled by dragCoef.
                    Vector3 offset = (currentPos - mLastPos) * dragCoef;
                    mLastPos = currentPos;

                    if (!mStarted)
                    {
                        mStarted = true;
                        // The first event after a press has no valid previous point, so it moves
                        // nothing.
                        offset = Vector3.zero;
                    }

                    if (offset.x != 0f || offset.y != 0f)
                    {
                        // Convert the world delta to local space
                        offset = _transform.InverseTransformDirection(offset);
                        offset = _transform.TransformDirection(offset);

                    }

                    // Snapshot taken before moving, so the probes start from the current position.
                    _oldPos = _transform.position;
                    
                    Vector3 newPos = _transform.position + offset;

                    Vector3 newDif = newPos - _oldPos;
                    // Each axis is clamped on its own. When moving right and the probe finds a hit
                    // within 1.1 times the step, x advances only by the hit gap. Example: a step
                    // of 0.5 to the right with a gap of 0.3 probes 0.55, hits, and moves x by 0.3.
                    newPos.x = (newDif.x > 0f && RightInteract(_oldPos, Mathf.Abs(newDif.x * 1.1f), out dist)) ? _oldPos.x + dist : newPos.x;
                    newPos.x = (newDif.x < 0f && LeftInteract(_oldPos, Mathf.Abs(newDif.x * 1.1f), out dist)) ? _oldPos.x - dist : newPos.x;
                    // Vertical clamping works the same way through UpInteract and DownInteract,
                    // but probes exactly the step length without the extra 10%.
                    newPos.y = (newDif.y > 0f && UpInteract(_oldPos, Mathf.Abs(newDif.y), out dist)) ? _oldPos.y + dist : newPos.y;
                    newPos.y = (newDif.y < 0f && DownInteract(_oldPos, Mathf.Abs(newDif.y), out dist)) ? _oldPos.y - dist : newPos.y;
                    // The result is written through the GameplayObject rather than to the
                    // transform directly.
                    _gameplayObject.GlobalPosition = newPos;
                }
            }
        }

        void Move(Vector3 worldDelta)
        {
            _transform.position += worldDelta;
        }

        /// <summary>
        /// Cancel the dragging if something else took over.
        /// </summary>

        public void CancelMovement() { mTargetPos = _transform.position; }

        /// <summary>
        /// Cancel the spring movement.
        /// </summary>

        public void CancelSpring()
        {
            // Turns off any SpringPosition on this object, so it cannot move the object while it
            // is being dragged.
            SpringPosition sp = _transform.GetComponent<SpringPosition>();
            if (sp != null) sp.enabled = false;
        }
    }
}
