/*
 * Drives one inventory cell. It holds the InventoryObject placed in it, picks the cell sprite from
 * a visual state, and forwards clicks to the object. PutObjectInCell either animates the object
 * from an activating GameObject to the cell through its MoveHelper, or snaps it in place at once.
 * An animated put locks the cell until UnlockCell runs as the animation callback. Either way the
 * cell ends full or selected and the optional callback fires. InventoryObjectsManager reads
 * IsCellFull to find free cells and calls RemoveInventoryObjectInformation and SetCellState to
 * clear them.
 */
using UnityEngine;

namespace EscapeEngine.UILogic
{
    public class UICellItemController : MonoBehaviour
    {
        /// <summary>
        /// cell_start is the field's default as the first member, so the first SetCellState to any
        /// other state takes effect; cell_lock marks an object still moving in.
        /// </summary>
        public enum CellVisualState { cell_start, cell_empty, cell_full, cell_selected, cell_lock };
        
        [SerializeField]
        private UISprite cellSprite;

        private CellVisualState currentCellState;
        private InventoryObject inventoryObjectInCell;
        private int objectInCellID;
       
        /// <summary>
        /// Kept so UnlockCell can fire it after the move animation; each accepted PutObjectInCell
        /// replaces it.
        /// </summary>
        private System.Action callbackPutObjectInInventory;

        public void InitCell(int width, int height)
        {
            // Setting empty first moves the state off its default cell_start, so the sprite gets
            // assigned.
            SetCellState(CellVisualState.cell_empty);

            Vector2 size = Vector2.zero;
            size.x = width;
            size.y = height;
            SetCellSize(width, height);
            // The collider gets the sprite's width and height so the click area matches; the
            // Vector2 converts to a Vector3 with zero depth.
            this.GetComponent<BoxCollider>().size = size;
        }

        public void PutObjectInCell(InventoryObject item, GameObject activatingObject, float moveTime, System.Action callbackHandler = null)
        {
            // A full, selected or locked cell holding an object rejects the put and keeps its
            // previous callback.
            if (IsCellFull())
            {
                Debug.Log("Cell is full, can't add new object");
                return;
            }
            callbackPutObjectInInventory = callbackHandler;
            inventoryObjectInCell = item;

            MoveHelper moveHelper = item.GetComponent<MoveHelper>();
            
            // Animation needs the item's NeedAnimation flag, a MoveHelper and an activating
            // object; if any is missing, the item snaps into the cell immediately.
            if (item.NeedAnimation && moveHelper != null && activatingObject != null)
            {               
                moveHelper.StartMoveAnimation( activatingObject.transform.position, 
                                                this.gameObject.transform.position, 
                                                moveTime,
                                                UnlockCell);
                // Locked counts as full in IsCellFull, so the cell takes no other object while
                // this one is moving, and OnClick ignores it.
                SetCellState(CellVisualState.cell_lock);          
            }
            else
            {
                item.transform.position = this.gameObject.transform.position;
                SetCellState(CellVisualState.cell_full);
                // Selection overrides the full sprite, so the state goes full and then selected.
                if(item.selectWhenFinish)
                {
                    item.IsSelected = true;
                    SetCellState(CellVisualState.cell_selected);
                }
                if(callbackHandler != null)
                {
                    callbackHandler();
                }
            }
        }

        void UnlockCell()
        {
            SetCellState(CellVisualState.cell_full);

            if (inventoryObjectInCell.selectWhenFinish)
            {
                inventoryObjectInCell.IsSelected = true;
                SetCellState(CellVisualState.cell_selected);
            }

            if (callbackPutObjectInInventory != null)
            {
                callbackPutObjectInInventory();
            }
        }

        public void UnlockCellIfNotObjects()
        {
            // Equals(null) catches a destroyed Unity object, whose C# reference is not null but
            // compares equal to null.
            if ((inventoryObjectInCell == null) || inventoryObjectInCell.Equals(null))
            {
                SetCellState(CellVisualState.cell_empty);
            }
        }

        public InventoryObject GetObjectFromCell()
        {
            return inventoryObjectInCell;
        }

        public void RemoveInventoryObjectInformation()
        {
            inventoryObjectInCell = null;
            SetCellState(CellVisualState.cell_empty);
        }

        public void SetCellState(CellVisualState cellState)
        {
            // Repeated states are ignored, so the sprite is only assigned when the state changes.
            if (currentCellState == cellState)
            {
                return;
            }
            currentCellState = cellState;

            switch (currentCellState)
            {                
                case CellVisualState.cell_empty:
                    
                    cellSprite.spriteName = "cell_empty";
                    break;

                case CellVisualState.cell_full:
                    
                    cellSprite.spriteName = "cell_full";
                    break;

                case CellVisualState.cell_selected:
                    
                    cellSprite.spriteName = "cell_selected";
                    break;

                case CellVisualState.cell_lock:
                    
                    // A locked cell draws the empty sprite while its object is still moving toward
                    // it.
                    cellSprite.spriteName = "cell_empty";
                    break;

                // Reached by cell_start, which has no sprite.
                default:
                    
                    Debug.Log("Incorrect cell visual state");
                    break;
            }
        }

        public void SetCellSize(int width, int height)
        {
            cellSprite.width = width;
            cellSprite.height = height;
        }

        public CellVisualState GetCellState()
        {
            return currentCellState;
        }

        public bool IsCellFull()
        {
            // A cell counts as full only with a filled state and a non-null object, so cell_full
            // with a null object counts as empty.
            if (currentCellState == CellVisualState.cell_full ||
                currentCellState == CellVisualState.cell_selected ||
                currentCellState == CellVisualState.cell_lock)
            {
                if(inventoryObjectInCell != null)
                {
                    return true;
                }
            }
            return false;
        }

        void OnClick()
        {
            // Clicks on an empty or locked cell do nothing.
            if (inventoryObjectInCell == null || currentCellState == CellVisualState.cell_lock)
            {
                return;
            }
            inventoryObjectInCell.OnClick();
        }
    } 
}
