/*
 * A clickable scene object whose selection, grid position and rotation live on its transform, with
 * events when each changes. A static field remembers the gameplay object most recently selected. A
 * click is resolved against what is "held": the selected inventory object first, then the selected
 * gameplay object, else a plain left click. That choice goes to the inherited ProcessOperations.
 */
using System;
using EscapeEngine.EventArgs;
using EscapeEngine.Math;
using UnityEngine;

namespace EscapeEngine
{
    public class GameplayObject : InteractiveObject
    {
        #region Events

        public event Action<GameplayObject, bool> SelectionChanged;
        public event Action<GameplayObject, PositionChangedArgs> PositionChanged;
        public event Action<GameplayObject, RotationChangedArgs> RotationChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Setting true records this object as the shared selection. Setting false clears the
        /// shared selection only when it points here. Nothing fires when the value is unchanged.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (value)
                    {
                        _selectedObject = this;
                    }
                    else if (_selectedObject == this)
                    {
                        _selectedObject = null;
                    }

                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, value);
                    }
                }
            }
        }

        public Vector2i Position
        {
            // Local x and y are rounded to ints, e.g. (2.6, -0.4) reads as (3, 0). The setter
            // keeps the local z.
            get { return new Vector2i(Mathf.RoundToInt(transform.localPosition.x), Mathf.RoundToInt(transform.localPosition.y)); }
            set
            {
                // The old world position is taken first so that PositionChanged fires only when
                // the object really moved.
                Vector3 position = transform.position;
                transform.localPosition = new Vector3(value.x, value.y, transform.localPosition.z);
                OnPositionChanged(position);
            }
        }

        public int Rotation
        {
            // localEulerAngles gives 0 to 360, so the modulo turns a value rounded up to 360 into
            // 0, e.g. 359.7 reads as 0.
            get { return Mathf.RoundToInt(transform.localEulerAngles.z) % 360; }
            set
            {
                int rotation = Rotation;
                transform.localRotation = Quaternion.Euler(0f, 0f, value);
                // Rounded values are compared, so setting 450 when already at 90 raises no event.
                if (Rotation != rotation && RotationChanged != null)
                {
                    RotationChanged(this, new RotationChangedArgs());
                }
            }
        }

        public Vector3 GlobalPosition
        {
            get { return transform.position; }
            set
            {
                Vector3 position = transform.position;
                transform.position = value;
                OnPositionChanged(position);
            }
        }

        public bool HasAnimationComponent
        {
            get { return GetComponent<Animation>() != null; }
            // Setting true adds an Animation component if none exists. Setting false removes
            // nothing.
            set
            {
                if (value && !HasAnimationComponent)
                {
                    gameObject.AddComponent<Animation>();
                }
            }
        }

        public bool AnimationNotifyEveryFrame { get; set; }
        public bool AnimationNotifyOnBeginFrame { get; set; }
        public bool AnimationNotifyOnEndFrame { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Swaps through the Position setter, so each object raises its own PositionChanged if it
        /// moved.
        /// </summary>
        public void ExchangePosition(GameplayObject other)
        {
            Vector2i position = Position;
            Position = other.Position;
            other.Position = position;
        }

        public override void OnClick()
        {
            if (!IsActive)
            {
                return;
            }

            // An inventory object in hand beats a selected gameplay object, which beats a plain
            // left click.
            InventoryObject selectedInventoryObject = MonoSingleton<Inventory>.Instance.SelectedObject;
            if (selectedInventoryObject != null)
            {
                ProcessOperations(selectedInventoryObject);
            }
            else if (_selectedObject != null)
            {
                ProcessOperations(_selectedObject);
            }
            else
            {
                ProcessOperations(GameplayEvent.LeftClick);
            }
        }

        protected override bool InvokeGameplayAction(GameplayAction gameAction)
        {
            // Only the exact type matches. The data passed is the pair (shared selection, this).
            if (gameAction.GetType() == typeof(ExchangePosition))
            {
                return InvokeGameplayAction(gameAction, new object[] { _selectedObject, this });
            }
            return base.InvokeGameplayAction(gameAction);
        }

        private void Awake()
        {
            // _colliderComponent is inherited. Each active OnSelectEffect below this object is
            // bound to it.
            _colliderComponent = GetComponent<Collider>();
            foreach (OnSelectEffect effect in GetComponentsInChildren<OnSelectEffect>())
            {
                effect.Init(this);
            }
        }

        private void OnPositionChanged(Vector3 oldPosition)
        {
            if (transform.position != oldPosition && PositionChanged != null)
            {
                PositionChanged(this, new PositionChangedArgs());
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shared by all instances: the gameplay object last set selected, or null.
        /// </summary>
        private static GameplayObject _selectedObject;

        private bool _isSelected;

        #endregion
    }
}
