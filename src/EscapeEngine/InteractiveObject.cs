/*
 * Base class for scene objects that react to clicks. It holds an active flag, a visibility flag
 * backed by the UIWidget's enabled state, a lazily created GOID, and an ordered, serialized list
 * of gameplay operations. Setting IsActive or IsVisible raises its event only when the value
 * changes. The ProcessOperations overloads match operations against a plain event, a held
 * inventory object or a held gameplay object. They invoke the actions in list order until one
 * returns false, then remove the once-only operations that ran before that stop.
 */
using UnityEngine;
using System.Collections.Generic;
using Utilities.GOID;

namespace EscapeEngine
{
    [RequireComponent(typeof(UIWidget))]
    public abstract class InteractiveObject : MonoBehaviour
    {
        /// <summary>
        /// ColliderComponent returns this field as is; this class never assigns it.
        /// </summary>
        protected Collider _colliderComponent;

        public event System.Action<InteractiveObject, bool> IsActiveChanged;
        public event System.Action<InteractiveObject, bool> IsVisibleChanged;
        public event System.Action<InteractiveObject> Removing;

        public virtual Collider ColliderComponent
        {
            get
            {
                return _colliderComponent;
            }
        }

        private UIWidget _widgetComponent;
        public UIWidget WidgetComponent
        {
            get
            {
                // Cached on first access, so later reads skip GetComponent.
                if (_widgetComponent == null)
                {
                    _widgetComponent = gameObject.GetComponent<UIWidget>();
                }
                return _widgetComponent;
            }
        }

        [SerializeField]
        [HideInInspector]
        private GOID _goid;
        public GOID ID
        {				//ReadOnly property
            get
            {
                // Rebuilt from the GameObject whenever the stored GOID is missing or has no name;
                // the field is serialized, so a built id is saved with the object.
                if (_goid == null || string.IsNullOrEmpty(_goid.Name))
                {
                    _goid = new GOID(gameObject);
                }
                return _goid;
            }
        }

        private bool _isActive = true;
        /// <summary>
        /// Can be use for deactivate effects, some event reactions on object and ets.
        /// Sending signal to OnActiveChange with isActive true - activate, false - deactivate.
        /// </summary>
        public virtual bool IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                // Assigning the current value is ignored, so listeners hear only real changes.
                if (_isActive != value)
                {
                    _isActive = value;
                    OnActiveChanged(value);
                }
            }
        }

        public bool IsVisible
        {
            get
            {
                // Visibility is the widget's enabled flag, so enabling or disabling the widget
                // elsewhere changes IsVisible without raising IsVisibleChanged.
                return WidgetComponent.enabled;
            }
            set
            {
                if (WidgetComponent.enabled != value)
                {
                    WidgetComponent.enabled = value;
                    OnVisibleChanged(value);
                }
            }
        }

        protected void OnActiveChanged(bool isActive)
        {
            if (IsActiveChanged != null)
            {
                IsActiveChanged(this, isActive);
            }
        }

        protected void OnVisibleChanged(bool isVisible)
        {
            if (IsVisibleChanged != null)
            {
                IsVisibleChanged(this, isVisible);
            }
        }

        [SerializeField]
        private List<GameplayOperation> operationsList = new List<GameplayOperation>();
        public GameplayOperation[] OperationsList
        {
            get
            {
                // Returns a copy, so callers cannot add or remove operations through it.
                return operationsList.ToArray();
            }
        }

        public virtual void OnClick()
        {
        }

        #region Operation Proccessing

        /// <summary>
        /// Runs every operation whose event equals gameplayEvent; for a LeftClick it also runs
        /// every AnyClick operation. The first action that returns false stops the pass, and its
        /// index becomes the limit for cleanup. Example: with matching operations A (once), B, C
        /// (once, returns false) and D (once), A and B run, C runs and fails, so only A is removed
        /// and C and D stay.
        /// </summary>
        protected void ProcessOperations(GameplayEvent gameplayEvent)
        {
            // Defaults to the list length, so when no action fails every matching once-only
            // operation is removed.
            int bufIndex = operationsList.Count;
            for (int i = 0; i < operationsList.Count; i++)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if (gameOpBuf.GameEvent == gameplayEvent || (gameplayEvent == GameplayEvent.LeftClick && gameOpBuf.GameEvent == GameplayEvent.AnyClick))
                {
                    if (!InvokeGameplayAction(gameOpBuf.GameAction))
                    {
                        bufIndex = i;
                        break;
                    }
                }
            }

            // Walks backward so that RemoveAt does not shift the indices still to be visited.
            for (int i = bufIndex - 1; i >= 0; i--)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if (gameOpBuf.GameEvent == gameplayEvent || (gameplayEvent == GameplayEvent.LeftClick && gameOpBuf.GameEvent == GameplayEvent.AnyClick))
                {
                    if (gameOpBuf.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Matches ClickWithInventoryObject operations that hold exactly the selected inventory
        /// object, plus all AnyClick operations. It uses the same stop-on-false rule and once-only
        /// cleanup as the event overload. Returns whether an inventory operation was reached.
        /// </summary>
        protected bool ProcessOperations(InventoryObject selectedInventoryObject)
        {
            int bufIndex = operationsList.Count;
            bool isUsedInventory = false;
            for (int i = 0; i < operationsList.Count; i++)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if (gameOpBuf.GameEvent == GameplayEvent.ClickWithInventoryObject && gameOpBuf.HoldingInventoryObject == selectedInventoryObject)
                {
                    // Set before invoking, so a matching operation counts as used whether or not
                    // its action succeeds.
                    isUsedInventory = true;
                    if (!InvokeGameplayAction(gameOpBuf.GameAction))
                    {
                        bufIndex = i;
                        break;
                    }
                }
                else if (gameOpBuf.GameEvent == GameplayEvent.AnyClick)
                {
                    if (!InvokeGameplayAction(gameOpBuf.GameAction))
                    {
                        bufIndex = i;
                        break;
                    }
                }
            }

            for (int i = bufIndex - 1; i >= 0; i--)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if ((gameOpBuf.GameEvent == GameplayEvent.ClickWithInventoryObject && gameOpBuf.HoldingInventoryObject == selectedInventoryObject) || gameOpBuf.GameEvent == GameplayEvent.AnyClick)
                {
                    if (gameOpBuf.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }

            //Deselect inventory object
            if (this is InventoryObject)
            {
                // When this object is itself an InventoryObject, the held object is deselected,
                // and this one becomes selected only if no operation used the held object.
                if (!selectedInventoryObject.Equals(null))
                {
                    selectedInventoryObject.IsSelected = false;
                }
                if (!this.Equals(null) && !isUsedInventory)
                {
                    ((InventoryObject)this).IsSelected = true;
                }
            }
            return isUsedInventory;
        }

        /// <summary>
        /// Same scheme for a held GameplayObject, except that an operation with no
        /// HoldingGameplayObject matches any held object.
        /// </summary>
        protected bool ProcessOperations(GameplayObject selectedGameplayObject)
        {
            int bufIndex = operationsList.Count;
            bool isUsedGameObject = false;
            for (int i = 0; i < operationsList.Count; i++)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if (gameOpBuf.GameEvent == GameplayEvent.ClickWithGameplayObject)
                {
                    if (gameOpBuf.HoldingGameplayObject == selectedGameplayObject || gameOpBuf.HoldingGameplayObject == null)
                    {
                        isUsedGameObject = true;
                        if (!InvokeGameplayAction(gameOpBuf.GameAction))
                        {
                            bufIndex = i;
                            break;
                        }
                    }
                }
                else if (gameOpBuf.GameEvent == GameplayEvent.AnyClick)
                {
                    if (!InvokeGameplayAction(gameOpBuf.GameAction))
                    {
                        bufIndex = i;
                        break;
                    }
                }
            }

            for (int i = bufIndex - 1; i >= 0; i--)
            {
                GameplayOperation gameOpBuf = operationsList[i];
                if ((gameOpBuf.GameEvent == GameplayEvent.ClickWithGameplayObject && (gameOpBuf.HoldingGameplayObject == selectedGameplayObject || gameOpBuf.HoldingGameplayObject == null)) || gameOpBuf.GameEvent == GameplayEvent.AnyClick)
                {
                    if (gameOpBuf.IsOnlyOnce)
                    {
                        operationsList.RemoveAt(i);
                    }
                }
            }

            //Deselect gameplay object
            if (this is GameplayObject)
            {
                if (!selectedGameplayObject.Equals(null))
                {
                    selectedGameplayObject.IsSelected = false;
                }
                // Selection is also skipped when this object was clicked while holding itself, so
                // clicking the held object again only deselects it.
                if (!this.Equals(null) && !isUsedGameObject && selectedGameplayObject != this)
                {
                    ((GameplayObject)this).IsSelected = true;
                }
            }
            return isUsedGameObject;
        }

        /// <summary>
        /// Virtual so derived types can change how an action is run; the bool result drives the
        /// stop-on-false rule.
        /// </summary>
        protected virtual bool InvokeGameplayAction(GameplayAction gameAction)
        {
            return gameAction.Invoke();
        }

        protected virtual bool InvokeGameplayAction(GameplayAction gameAction, object[] data)
        {
            return gameAction.Invoke(data);
        }

        /// <summary>
        /// Returns the action ids in list order; RemoveFinishedOperations accepts such a list back.
        /// </summary>
        public List<int> GetOperationsIDs()
        {
            List<int> retList = new List<int>();
            for (int i = 0; i < operationsList.Count; i++)
            {
                retList.Add(operationsList[i].GameAction.ID.ID);
            }
            return retList;
        }

        /// <summary>
        /// Keeps only the operations whose action id is in IDs and drops all others; an empty list
        /// clears every operation. Example: ids [3, 7] against operations with ids 3, 5 and 7
        /// removes the one with 5.
        /// </summary>
        protected void RemoveFinishedOperations(List<int> IDs)
        {
            List<GameplayOperation> deadOps = new List<GameplayOperation>();
            for (int i = 0; i < operationsList.Count; i++)
            {
                if (!IDs.Contains(operationsList[i].GameAction.ID.ID))
                {
                    deadOps.Add(operationsList[i]);
                }
            }

            // Removal happens after the scan, so the list does not change while it is being
            // indexed.
            while (deadOps.Count > 0)
            {
                operationsList.Remove(deadOps[0]);
                deadOps.RemoveAt(0);
            }
        }
        #endregion

        public void Remove()
        {
            // Listeners are told first, then the GameObject is destroyed; Unity defers the
            // destruction to the end of the frame.
            if (!gameObject.Equals(null))
            {
                OnRemoving();
                GameObject.Destroy(gameObject);
            }
        }

        public void ActivateObject()
        {
            IsActive = true;
        }
        public void DeactivateObject()
        {
            IsActive = false;
        }
        public void ShowObject()
        {
            IsVisible = true;
        }
        public void HideObject()
        {
            IsVisible = false;
        }

        private void OnRemoving()
        {
            if(Removing != null)
            {
                Removing(this);
            }
        }
    }
}
