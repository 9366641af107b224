using UnityEngine;

namespace EscapeEngine
{
    /// <summary>
    /// Moves the object along edges between nodes. In the Fixed state, a drag picks a free related
    /// node and switches to Transit. After that, drag length changes nTransform.Position.
    /// </summary>
    [RequireComponent(typeof(nTransform))]
    [RequireComponent(typeof(GameplayObject))]
    public class NodeDragComponent : MonoBehaviour
    {
        public enum DragEffect
        {
            None,
            Momentum,
            MomentumAndSpring,
        }

        #region Private variables

        Transform _transform;

        /// <summary>
        /// When non-zero, OnEnable converts this into scrollMomentum once.
        /// </summary>
        [HideInInspector][SerializeField] float scrollWheelFactor = 0f;
        Plane mPlane;
        Vector3 mTargetPos;
        Vector3 mLastPos;
        Bounds mBounds;
        int mTouchID;

        bool mStarted;
        bool mPressed;

        nTransform _nTransform;

        #endregion

        #region Public variables

        public Vector3 scrollMomentum = new Vector3(0.1f, 0.1f);

        /// <summary>
        /// What effect will be applied when the draggable object is released:
        /// 1. None - the draggable object will stop immediately
        /// 2. Momentum - the object will continue moving for some time after the mouse is released
        /// 3. MomentumAndSpring - the object will scroll past the bounds, and will then bounce back into place
        /// </summary>

        public DragEffect dragEffect = DragEffect.MomentumAndSpring;

        /// <summary>
        /// The larger this value, the stronger the momentum (contributes to the speed of the drag).
        /// </summary>

        public float momentumAmount = 35f;

        /// <summary>
        /// Direction of the scroll. X of 1 means the object can be dragged from left to right.
        /// </summary>

        [SerializeField] protected Vector3 scale = new Vector3(1f, 1f, 0f);

        /// <summary>
        /// Legacy functionality, kept for backwards compatibility. Use 'scale' instead.
        /// </summary>

        public Vector3 dragMovement { get { return scale; } set { scale = value; } }

        #endregion

        #region Private

        // Value used for scroll wheel when calculating drag strength
        const float KeyboardSpeedMultiplier = 0.05f;

        Vector3 mMomentum = Vector3.zero;
        Vector3 mScroll = Vector3.zero;

        void Awake()
        {
            _transform = transform;
            _nTransform = GetComponent<nTransform>();
        }

        void OnEnable()
        {
            // If a scroll factor is set, the scroll momentum must be updated accordingly
            if (scrollWheelFactor != 0f)
            {
                scrollMomentum = scale * scrollWheelFactor;
                // Zeroed so the conversion runs only once.
                scrollWheelFactor = 0f;
            }
        }

        void OnDisable() { mStarted = false; }

        /// <summary>
        /// Record the press and stop the spring.
        /// </summary>

        void OnPress(bool pressed)
        {
            // In the None state, input is ignored entirely.
            if (_nTransform.State == nTransform.nTransformState.None)
            {
                return;
            }
            if (enabled && NGUITools.GetActive(gameObject) && _transform != null)
            {
                if (pressed)
                {
                    if (!mPressed)
                    {
                        mTouchID = UICamera.currentTouchID;
                        mPressed = true;
                        mStarted = false;
                        CancelMovement();
                        CancelSpring();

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

        /// <summary>
        /// Drag the draggable object.
        /// </summary>

        void OnDrag(Vector2 delta)
        {
            if (_nTransform.State == nTransform.nTransformState.None)
            {
                return;
            }
            if (mPressed && mTouchID == UICamera.currentTouchID && enabled && NGUITools.GetActive(gameObject) && _transform != null)
            {
                UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

                // Create the plane to drag along
                Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
                float dist = 0f;

                if (mPlane.Raycast(ray, out dist))
                {
                    Vector3 currentPos = ray.GetPoint(dist);
                    Vector3 offset = currentPos - mLastPos;
                    mLastPos = currentPos;

                    if (!mStarted)
                    {
                        mStarted = true;
                        offset = Vector3.zero;
                    }

                    if (offset.x != 0f || offset.y != 0f)
                    {
                        // Convert the world delta to local space
                        offset = _transform.InverseTransformDirection(offset);
                        offset.Scale(scale);
                        offset = _transform.TransformDirection(offset);
                    }

                    // Adjust the momentum
                    if (dragEffect != DragEffect.None)
                    {
                        // Net effect is momentum += offset * 0.01 * momentumAmount * 0.67. With
                        // the default of 35, an offset of 1 adds about 0.23.
                        mMomentum = Vector3.Lerp(mMomentum, mMomentum + offset * (0.01f * momentumAmount), 0.67f);
                    }

                    Vector3 localPos = _transform.localPosition;

                    if (_nTransform.State == nTransform.nTransformState.Fixed)
                    {
                        //calculate node for transition
                        //now nodes has no topology, we choose node by angle between drag direction and position
                        // of the centerNodes, to other nodes
                        Node resultNode = null;
                        float minAngle = float.MaxValue;
                        foreach (Node node in _nTransform.CurrentNode.RelatedNodes)
                        {
                            if (node != null && node.State == Node.NodeState.Free)
                            {
                                // The node whose direction from the current node is closest in
                                // angle to the drag is chosen.
                                Vector3 a = (node.transform.position - _nTransform.CurrentNode.transform.position);
                                Vector3 b = offset;
                                float angle = Vector3.Angle(b, a);

                                if (minAngle > angle)
                                {
                                    minAngle = angle;
                                    resultNode = node;
                                }
                            }
                        }

                        _nTransform.Node1 = _nTransform.CurrentNode;
                        _nTransform.Node2 = resultNode;
                        _nTransform.State = nTransform.nTransformState.Transit;
                    }

                    Move(offset);
                }
            }
        }

        void Move(Vector3 worldDelta)
        {
            if (_nTransform.State != nTransform.nTransformState.Transit)
            {
                return;
            }

            // The direction points from Node2 toward Node1. Vector3.Angle returns 0..180, so the
            // >= 90 test alone decides the branch: dragging toward Node2 increases Position.
            Vector3 directionVector = _nTransform.Node1.transform.position - _nTransform.Node2.transform.position;
            Vector3 mouseMovementVector = worldDelta;
            float rad = Vector3.Angle(mouseMovementVector, directionVector);
            if (rad >= 90 && rad <= 270)
            {
                // The full drag length is used whatever the angle, so a diagonal drag moves as far
                // as a straight one.
                _nTransform.Position += worldDelta.magnitude;
            }
            else
            {
                _nTransform.Position -= worldDelta.magnitude;
            }
        }

        /// <summary>
        /// Apply the dragging momentum.
        /// </summary>

        void LateUpdate()
        {
            if (_transform == null)
            {
                return;
            }
            // NGUI's RealTime.deltaTime, independent of Time.timeScale.
            float delta = RealTime.deltaTime;

            // Fade the scroll vector out over time
            mMomentum -= mScroll;
            // The scroll impulse is first removed from momentum, then decays toward zero at spring
            // strength 20.
            mScroll = NGUIMath.SpringLerp(mScroll, Vector3.zero, 20f, delta);

            // Apply momentum
            if (!mPressed)
            {
                // Negligible momentum ends the frame here, which also skips the end-of-edge
                // damping below.
                if (mMomentum.magnitude < 0.0001f) return;

                // Between 0.1% and 99.9% of the edge, momentum is applied without damping. Near
                // either end, SpringDampen with strength 9 shrinks it.
                if (_nTransform.RelativePosition > 0.001f && _nTransform.RelativePosition < 0.999f)
                {
                    Move(mMomentum);
                }
                else
                {
                    Move(NGUIMath.SpringDampen(ref mMomentum, 9f, delta));
                }
            }
            else
            {
                // While pressed, the target tracks the current position.
                mTargetPos = (_transform != null) ? _transform.position : Vector3.zero;
            }

            if (_nTransform.RelativePosition <= 0.001f || _nTransform.RelativePosition >= 0.999f)
            {
                NGUIMath.SpringDampen(ref mMomentum, 9f, delta);
            }
        }

        /// <summary>
        /// Cancel the dragging if something else took over.
        /// </summary>

        public void CancelMovement()
        {
            mTargetPos = (_transform != null) ? _transform.position : Vector3.zero;
            mMomentum = Vector3.zero;
            mScroll = Vector3.zero;
        }

        /// <summary>
        /// Cancel the spring movement.
        /// </summary>

        public void CancelSpring()
        {
            SpringPosition sp = _transform.GetComponent<SpringPosition>();
            if (sp != null) sp.enabled = false;
        }

        /// <summary>
        /// Wheel delta is scaled by 0.05 and pushes mScroll opposite to the wheel. LateUpdate
        /// subtracts it from momentum.
        /// </summary>
        void OnScroll(float delta)
        {
            if (enabled && NGUITools.GetActive(gameObject))
                mScroll -= scrollMomentum * (delta * KeyboardSpeedMultiplier);
        }

        #endregion
    }
}
