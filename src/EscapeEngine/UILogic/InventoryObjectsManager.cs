/*
 * Mirrors an Inventory into a row of UI cells built by InventoryCellBuilder. It subscribes to the
 * inventory's add and remove events in Awake, builds the cells in Start, then replays objects
 * already in the inventory. An add arriving before Start is ignored because no cells exist yet,
 * and the replay picks it up later. Added objects go to the first free cell and are subscribed for
 * selection changes so the cell sprite follows selection; removed objects free their cell. Sorting
 * closes a gap by shifting later items one cell toward the front with an animation, and after the
 * last move CleanEmpty resets cells holding no object.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class InventoryObjectsManager : MonoBehaviour
    {
        [SerializeField]
     	private Inventory _inventory;
        [SerializeField]
        private InventoryCellBuilder _cellBuilder;

        /// <summary>
        /// Null until Start builds it, and it stays null without a cell builder; the empty-cell and
        /// object-in-list checks treat null as no cells.
        /// </summary>
        private List<UICellItemController> cellList;

        void Awake()
        {
            _inventory.AddedObject += AddedObjectToInventory;
            _inventory.RemovedObject += RemovedObjectFromInventory;
        }

        void Start()
        {
            if (_cellBuilder != null)
            {
                cellList = _cellBuilder.BuildCellsUIAndGetList();
            }

            // Replays objects already in the inventory so items added before this component
            // started still get cells; the IsObjectInList check in the handler prevents
            // duplicates.
            for(int i = 0; i < _inventory.AddedInventoryObjects.Length; ++i)
            {
                AddedObjectToInventory(_inventory.AddedInventoryObjects[i]);
            }
        }

        void AddedObjectToInventory(InventoryObject item)
        {
            Debug.Log("add object to visual inventory");
            // Requires a free cell and that the item isn't already shown; otherwise the add is
            // ignored and the item gets no selection subscription.
            if (IsEmptyCellInList() && !IsObjectInList(item))
            {
                int emptyCellIndex = GetFirstEmptyCellIndex();
                float animTime = 0;

                // When the inventory needs sorting, the in-inventory animation time is used and
                // SortInventoryObjects runs as the cell's completion callback, so gaps close once
                // the object has landed.
                if (_inventory.NeedSorting)
                {
                    animTime = SettingsSystem.ApplicationSettings.Get<AppSettings>().GetAnimationInInventoryTime();
                    cellList[emptyCellIndex].PutObjectInCell(item,
                                                             _inventory.GetSelectedObjectWithAddToInventoryAction(),
                                                             animTime, SortInventoryObjects);
                }
                else
                {
                    animTime = SettingsSystem.ApplicationSettings.Get<AppSettings>().GetAnimationToInventoryTime();
                    cellList[emptyCellIndex].PutObjectInCell(item,
                                                             _inventory.GetSelectedObjectWithAddToInventoryAction(),
                                                             animTime);
                }
                // Only items that got a cell are subscribed; RemovedObjectFromInventory and
                // OnDestroy remove the subscription.
                item.SelectionChanged += SelectObjectInInventory;
            }
        }

        void RemovedObjectFromInventory(InventoryObject item)
        {
            int itemCellIndex = GetCellIndexWithCurrentObject(item);
            if (itemCellIndex >= 0)
            {
                item.SelectionChanged -= SelectObjectInInventory;

                // Hides the object before clearing the cell's reference; after
                // RemoveInventoryObjectInformation, GetObjectFromCell returns null and the object
                // could no longer be reached here.
                cellList[itemCellIndex].GetObjectFromCell().IsVisible = false;
                cellList[itemCellIndex].RemoveInventoryObjectInformation();
                cellList[itemCellIndex].SetCellState(UICellItemController.CellVisualState.cell_empty);
            }
            // Invoke looks the method up by name and runs it 0.1 seconds later; the string isn't
            // checked at compile time, so renaming CheckSorting breaks this call.
            Invoke("CheckSorting", 0.1f);
        }

        void CheckSorting()
        {
            // Only sorts when NeedSorting is false; with NeedSorting true, sorting is triggered
            // instead by the put callback in AddedObjectToInventory.
            if (_inventory.NeedSorting == false)
            {
                SortInventoryObjects();
            }
        }

        void SelectObjectInInventory(InventoryObject item, bool isSelected)
        {
            int itemCellIndex = GetCellIndexWithCurrentObject(item);
            if (itemCellIndex < 0)
            {
                Debug.Log("Incorrent cell index");
                return;
            }

            if (isSelected)
            {
                cellList[itemCellIndex].SetCellState(UICellItemController.CellVisualState.cell_selected);
            }
            else
            {
                // On deselection, a cell that still counts as full returns to the full sprite;
                // otherwise its object reference is cleared and it shows empty.
                if (cellList[itemCellIndex].IsCellFull())
                {
                    cellList[itemCellIndex].SetCellState(UICellItemController.CellVisualState.cell_full);
                }
                else
                {
                    cellList[itemCellIndex].RemoveInventoryObjectInformation();
                    cellList[itemCellIndex].SetCellState(UICellItemController.CellVisualState.cell_empty);
                }
            }
        }

        void OnDestroy()
        {
            _inventory.AddedObject -= AddedObjectToInventory;
            _inventory.RemovedObject -= RemovedObjectFromInventory;
            // Unsubscribes each object still listed in the inventory; items already removed were
            // unsubscribed in RemovedObjectFromInventory.
            foreach (InventoryObject item in _inventory.AddedInventoryObjects)
            {
                item.SelectionChanged -= SelectObjectInInventory;
            }

            if(cellList != null)
            {
                cellList.Clear();
            }
        }

        /// <summary>
        /// True when at least one cell is not full; false for a null or empty cell list.
        /// </summary>
        bool IsEmptyCellInList()
        {
            if (cellList == null || cellList.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < cellList.Count; i++)
            {
                if (!cellList[i].IsCellFull())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 when every cell is full; AddedObjectToInventory and SortInventoryObjects call
        /// IsEmptyCellInList first, so they never index with -1.
        /// </summary>
        public int GetFirstEmptyCellIndex()
        {
            for (int i = 0; i < cellList.Count; i++)
            {
                if (!cellList[i].IsCellFull())
                {
                    return i;
                }
            }
            Debug.Log("Empty cell was not founded");
            return -1;
        }

        void Update()
        {
            // Releasing Space triggers a sort; there is no platform check.
            if (Input.GetKeyUp(KeyCode.Space))
            {
                SortInventoryObjects();
            }
        }

        public void SortInventoryObjects()
        {
            Debug.Log("SORT");

            int cellsInInventoryCount = SettingsSystem.ApplicationSettings.Get<AppSettings>().GetCellsInInventoryCount();
            int inventoryItemsCount = _inventory.AddedInventoryObjects.Length;
            // Nothing is sorted with no items, with items filling or exceeding the cell count from
            // settings, or with no free cell.
            if (inventoryItemsCount == 0 || inventoryItemsCount >= cellsInInventoryCount || !IsEmptyCellInList())
            {
                return;
            }

            int cellForMoveIndex = GetFirstEmptyCellIndex();
            // A gap in the last cell has nothing after it to shift.
            if (cellForMoveIndex >= cellList.Count - 1)
            {
                return;
            }

            // Shifts each later cell up one if the cell before it is free. Example: [A, empty, B,
            // C] gives gap 1, i=2 moves B to cell 1 and i=3 moves C to cell 2, ending as [A, B, C,
            // empty]. With two adjacent gaps, [A, empty, empty, B] only becomes [A, empty, B,
            // empty].
            for (int i = cellForMoveIndex + 1; i < cellList.Count; i++)
            {
                if (i != (cellList.Count - 1))
                {
                    MoveCellItemUp(i);
                }
                else
                {
                    MoveCellItemUp(i, true);
                }
            }
        }

        public void MoveCellItemUp(int cellIndex, bool lastIndex = false)
        {
            // Skips index 0, a target cell that is full or locked, and a source cell that isn't
            // full.
            if (cellIndex == 0 || cellList[cellIndex - 1].IsCellFull() || !cellList[cellIndex].IsCellFull())
            {
                return;
            }

            InventoryObject item = cellList[cellIndex].GetObjectFromCell();
            if (item == null)
            {
                return;
            }

            // The source cell is cleared before the put, and its GameObject is passed as the point
            // the animation starts from.
            cellList[cellIndex].RemoveInventoryObjectInformation();
            cellList[cellIndex].SetCellState(UICellItemController.CellVisualState.cell_empty);

            float animTime = SettingsSystem.ApplicationSettings.Get<AppSettings>().GetAnimationInInventoryTime();
            if (!lastIndex)
            {
                cellList[cellIndex - 1].PutObjectInCell(item, cellList[cellIndex].gameObject, animTime);
            }
            else
            {
                // Only the last cell's move carries CleanEmpty, which runs when that move
                // completes.
                cellList[cellIndex - 1].PutObjectInCell(item, cellList[cellIndex].gameObject, animTime, CleanEmpty);
            }
        }

        /// <summary>
        /// Resets to empty each cell whose object reference is null or points at a destroyed
        /// object.
        /// </summary>
        void CleanEmpty()
        {
            for (int i = 0; i < cellList.Count; i++)
            {
                cellList[i].UnlockCellIfNotObjects();
            }
        }

        bool IsObjectInList(InventoryObject item)
        {
            if (cellList == null || cellList.Count == 0)
            {
                return false;
            }

            for (int i = 0; i < cellList.Count; i++)
            {
                if (cellList[i].GetObjectFromCell() == item)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns -1 when no cell holds the item; both callers check for a negative index before
        /// using it.
        /// </summary>
        public int GetCellIndexWithCurrentObject(InventoryObject item)
        {
            for (int i = 0; i < cellList.Count; i++)
            {
                if (cellList[i].GetObjectFromCell() == item)
                {
                    return i;
                }
            }
            Debug.Log("Object not found in cell list");
            return -1;
        }
    }
}
