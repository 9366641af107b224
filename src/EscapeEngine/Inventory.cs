/*
 * Tracks every InventoryObject in the scene, the subset currently added to the player's inventory,
 * and which one is selected. Reinit, run from Init, gathers the known objects and subscribes to
 * their SelectionChanged and Removing events. AddObject and RemoveObject only act on known
 * objects, switch their active and visible flags, maintain the added list and raise AddedObject or
 * RemovedObject. The selection handler keeps at most one object selected, and a Removing event
 * takes the object out of both lists.
 */
namespace EscapeEngine
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using UnityEngine;

    #endregion

    /// <summary>
    /// Class Inventory.
    /// </summary>
    public sealed class Inventory : MonoSingleton<Inventory>
    {
        #region Public

        public InventoryObject SelectedObject { get; private set; }

        public InventoryObject[] InventoryObjects
        {
            get { return _inventoryObjects.ToArray(); }
        }

        public InventoryObject[] AddedInventoryObjects
        {
            get { return _addedInventoryObjects.ToArray(); }
        }

        public bool NeedSorting
        {
            get { return needSorting; }
            // Stored for other code and not read anywhere in this class.
            set { needSorting = value; }
        }

        #endregion

        #region Events

        public event Action<InventoryObject> AddedObject;
        public event Action<InventoryObject> RemovedObject;

        #endregion

        #region Methods

        #region Public

        public void Reinit()
        {
            // FindObjectsOfTypeAll also returns inactive objects, so hidden items are known before
            // they are shown.
            _inventoryObjects = new List<InventoryObject>((InventoryObject[])FindObjectsOfTypeAll(typeof(InventoryObject)));
            foreach (InventoryObject t in _inventoryObjects)
            {
                t.SelectionChanged += ItemSelectionChanged;
                t.Removing += ItemRemoving;
            }
        }

        public bool IsInventoryFull()
        {
            var cellsInInventoryCount = SettingsSystem.ApplicationSettings.Get<AppSettings>().GetCellsInInventoryCount();
            // For example, with 6 cells, 6 added objects give true and 5 give false.
            if (_addedInventoryObjects != null && _addedInventoryObjects.Count >= cellsInInventoryCount)
                return true;
            else
                return false;

        }

        public void ShowFullMentor()
        {
            // The mentor object is optional, so a missing one makes this call do nothing.
            if(fullInventoryMentor != null)
            {
                fullInventoryMentor.SetActive(true);
            }
        }

        public void AddObject(InventoryObject inventoryObject, GameObject tappedObject)
        {
            int index = _inventoryObjects.IndexOf(inventoryObject);
            // An object not gathered by Reinit, or one already taken out by ItemRemoving, is
            // ignored.
            if (index == -1)
            {
                // Unity overrides Equals, so a destroyed object counts as null here and is not
                // logged.
                if (!inventoryObject.Equals(null))
                {
                    Debug.Log($"InventoryObject {inventoryObject.gameObject.name} not found");
                }

                return;
            }
            // Kept for GetSelectedObjectWithAddToInventoryAction. Later removals don't clear it,
            // so it holds the object tapped in the latest add.
            selectedGameplayObjectForInventory = tappedObject;
            inventoryObject.IsActive = true;
            inventoryObject.IsVisible = true;
            _addedInventoryObjects.Add(inventoryObject);

            if (AddedObject != null)
            {
                AddedObject(inventoryObject);
            }
        }

        public void RemoveObject(InventoryObject inventoryObject)
        {
            int index = _inventoryObjects.IndexOf(inventoryObject);
            if (index == -1)
            {
                if (!inventoryObject.Equals(null))
                {
                    Debug.Log($"InventoryObject {inventoryObject.gameObject.name} not found");
                }

                return;
            }

            inventoryObject.IsActive = false;
            inventoryObject.IsVisible = false;
            _addedInventoryObjects.Remove(inventoryObject);
            // Only the object's flag is cleared here, and the SelectedObject property is not
            // reset.
            if (inventoryObject == SelectedObject)
            {
                SelectedObject.IsSelected = false;
            }

            if (RemovedObject != null)
            {
                RemovedObject(inventoryObject);
            }
        }

        public void ResetSelectedObject()
        {
            if (SelectedObject != null)
            {
                SelectedObject.IsSelected = false;
                SelectedObject = null;
            }
        }

        public GameObject GetSelectedObjectWithAddToInventoryAction()
        {
            return selectedGameplayObjectForInventory;
        }

        #endregion

        #region Private

        protected override void Init()
        {
            Reinit();
        }

        private void ItemRemoving(InteractiveObject obj)
        {
            // RemoveObject runs first because it returns early for objects missing from
            // _inventoryObjects. Later add or remove calls for this object then find index -1 and
            // do nothing.
            RemoveObject((InventoryObject)obj);
            _inventoryObjects.Remove((InventoryObject)obj);
        }

        private void ItemSelectionChanged(InventoryObject sender, bool isSelected)
        {
            // Selecting a new object clears the previous one's flag, which keeps a single
            // selection.
            if (isSelected)
            {
                if (SelectedObject != null)
                {
                    SelectedObject.IsSelected = false;
                }

                SelectedObject = sender;
            }
            else if (sender == SelectedObject)
            {
                SelectedObject = null;
            }
        }

        private void OnDestroy()
        {
            // _inventoryObjects stays null when Init never ran, so there is nothing to
            // unsubscribe.
            if (_inventoryObjects != null)
            {
                foreach (InventoryObject t in _inventoryObjects)
                {
                    t.SelectionChanged -= ItemSelectionChanged;
                    t.Removing -= ItemRemoving;
                }
            }
        }

        #endregion

        #endregion

        #region Fields

        private List<InventoryObject> _inventoryObjects;
        private bool needSorting;

        private List<InventoryObject> _addedInventoryObjects = new List<InventoryObject>();

        [SerializeField]
        private GameObject fullInventoryMentor = null;

        private GameObject selectedGameplayObjectForInventory;

        #endregion
    }
}
