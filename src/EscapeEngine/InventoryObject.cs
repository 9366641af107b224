/*
 * An inventory item with its own selection flag. A click while the inventory has a selected object
 * runs this item's operations with that object. Otherwise the click selects this item. Unlike
 * GameplayObject, there is no shared static selection here, so the inventory's SelectedObject
 * decides what is held.
 */
using System;
using UnityEngine;

namespace EscapeEngine
{
    public class InventoryObject : InteractiveObject
    {
        #region Events

        public event Action<InventoryObject, bool> SelectionChanged;

        #endregion

        #region Properties

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // SelectionChanged fires only on a real change of the flag.
                if (_isSelected != value)
                {
                    _isSelected = value;
                    if (SelectionChanged != null)
                    {
                        SelectionChanged(this, value);
                    }
                }
            }
        }

        public bool NeedAnimation
        {
            get { return needAnimation; }
        }

        #endregion

        #region Methods

        public override void OnClick()
        {
            InventoryObject selectedObject = MonoSingleton<Inventory>.Instance.SelectedObject;
            if (selectedObject != null)
            {
                ProcessOperations(selectedObject);
            }
            else
            {
                IsSelected = true;
            }
        }

        #endregion

        #region Fields

        public bool selectWhenFinish;

        /// <summary>
        /// Defaults to true when not set in the inspector. It is read-only through NeedAnimation.
        /// </summary>
        [SerializeField]
        private bool needAnimation = true;

        private bool _isSelected;

        #endregion
    }
}
