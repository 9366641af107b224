/*
 * While rotateTarget is set, each frame sets its GameplayObject's integer Rotation from the
 * direction toward the target in the x–y plane.
 */
using UnityEngine;

namespace EscapeEngine
{
    [RequireComponent(typeof(GameplayObject))]
    public class LookAtComponent : MonoBehaviour
    {
        Plane mPlane;

        public Transform rotateTarget;

        Transform _transform;

        GameplayObject _gameplayObject;

        void Start()
        {
            _transform = transform;
            _gameplayObject = GetComponent<GameplayObject>();
        }

        void Update()
        {
            if (rotateTarget != null)
            {
                Vector3 offSet = rotateTarget.position - _transform.position;
                float angle = Mathf.Atan2(offSet.y, offSet.x) * Mathf.Rad2Deg;
                // For a target straight to the right, atan2 gives 0, so Rotation becomes -90; the
                // value is truncated to whole degrees.
                _gameplayObject.Rotation = (int)(angle - 90);
            }
        }

    }
}
