/*
 * Base for a scene area that is switched on and off. Activation flips IsActive, and subclasses
 * extend it. SelectedObject searches the children for a selected gameplay object. The protected
 * helpers run an action plainly or with a pair of gameplay objects as data.
 */
namespace EscapeEngine
{
    #region Usings

    using UnityEngine;

    #endregion

    /// <summary>
    /// Class Location.
    /// </summary>
    public abstract class Location : MonoBehaviour
    {
        #region Methods

        #region Public

        public virtual void ActivateLocation()
        {
            IsActive = true;
        }

        public virtual void DeactivateLocation()
        {
            IsActive = false;
        }

        #endregion

        #region Protected

        protected bool InvokeMinigameActionAction(GameplayAction action)
        {
            return action.Invoke();
        }

        protected bool InvokeMinigameActionAction(GameplayAction action, GameplayObject first, GameplayObject second)
        {
            // The pair reaches the action as object[] { first, second } through its data overload.
            return action.Invoke(new object[] { first, second });
        }

        #endregion

        #endregion

        #region Properties

        public bool IsActive { get; protected set; }

        public bool IsPopup
        {
            get { return isPopup; }
        }

        public GameplayObject SelectedObject
        {
            get
            {
                // Each read rescans the active children, the location included, in hierarchy
                // order. It returns the first selected object, or null.
                foreach (var gameplayObject in GetComponentsInChildren<GameplayObject>())
                {
                    if (gameplayObject.IsSelected)
                        return gameplayObject;
                }
                return null;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set in the inspector and exposed read-only through IsPopup.
        /// </summary>
        [SerializeField]
        private bool isPopup;

        #endregion
    }
}
