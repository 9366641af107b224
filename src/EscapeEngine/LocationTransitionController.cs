/*
 * Holds inspector-set flags for whether the left and right transition buttons are used, plus the
 * GameObject each button leads to, and exposes them through read-only getters; nothing here
 * changes them at runtime.
 */
using UnityEngine;

namespace EscapeEngine
{
    public class LocationTransitionController : MonoBehaviour
    {
        [SerializeField] private bool useLeftButton;
        [SerializeField] private GameObject leftButtonTransition;

        [SerializeField] private bool useRightButton;
        [SerializeField] private GameObject rightButtonTransition;

        public bool IsLeftButtonUsed()
        {
            return useLeftButton;
        }

        public bool IsRightButtonUsed()
        {
            return useRightButton;
        }

        public GameObject GetLeftButtonTransition()
        {
            return leftButtonTransition;
        }

        public GameObject GetRightButtonTransition()
        {
            return rightButtonTransition;
        }
    }
}
