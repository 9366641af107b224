/*
 * Base for visual effects that follow a GameplayObject's selection. Init subscribes to
 * SelectionChanged; true calls Activate, false calls Deactivate, and OnDestroy unsubscribes. Init
 * must be called before the effect reacts.
 */
using UnityEngine;

namespace EscapeEngine
{
    public abstract class OnSelectEffect : MonoBehaviour
    {
        [SerializeField]
        GameplayObject _targetGameplayObject;

        public virtual void Init(GameplayObject gameplayObject)
        {
            _targetGameplayObject = gameplayObject;
            _targetGameplayObject.SelectionChanged += TargetGameplayObjectSelectionChanged;
        }

        protected void TargetGameplayObjectSelectionChanged(GameplayObject sender, bool isSelected)
        {
            if (isSelected)
            {
                Activate();
            }
            else
            {
                Deactivate();
            }
        }

        protected abstract void Activate();
        protected abstract void Deactivate();

        void OnDestroy()
        {
            // Skipped when Init was never called and no target is serialized.
            if (_targetGameplayObject != null)
            {
                _targetGameplayObject.SelectionChanged -= TargetGameplayObjectSelectionChanged;
            }
        }
    }
}
