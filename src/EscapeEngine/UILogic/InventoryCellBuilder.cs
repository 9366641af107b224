/*
 * Builds cellCount inventory cells from a prefab and stacks them downward below a top caption,
 * sizing them from the background panel. The background and caption widgets are refreshed first so
 * their sizes are current. A scale factor against a 640-unit reference height then offsets the
 * first cell. Each cell's width is the background width minus a margin on both sides, capped at
 * 110, and its height splits cellActiveSpace evenly. Cells are initialized with their size and
 * returned in creation order.
 */
namespace EscapeEngine.UILogic
{
    using System.Collections.Generic;
    using UnityEngine;

    public class InventoryCellBuilder : MonoBehaviour
    {
        private const int maxCellWidth = 110;

        [SerializeField]
        private int cellCount = 6;

        [SerializeField]
        private int cellWidthBgOffset = 4;

        [SerializeField]
        private float cellActiveSpace = 540f;

        [SerializeField]
        private UISprite backgroundPanel;
        
        [SerializeField]
        private UILabel topCaption;

        [SerializeField]
        private GameObject cellPrefab;

        [SerializeField]
        private int cellDYOffset;

        [SerializeField]
        private float startDYspace;

        #region Inner Calculated Fields
        private float scaleFactor;
        #endregion

        public List<UICellItemController> BuildCellsUIAndGetList()
        {
            List<UICellItemController> cellsArray = new List<UICellItemController>();

            this.backgroundPanel.UpdateAnchors();
            this.backgroundPanel.Update();
            this.topCaption.Update();
            
            // Ratio of the current background height to a 640 reference. For example, height 960
            // gives 1.5, which scales startDYspace.
            this.scaleFactor = this.backgroundPanel.height / 640f;

            //Calculate First position
            Vector3 creatingPosition = this.topCaption.transform.localPosition + Vector3.down * ( this.topCaption.height / 2 + this.startDYspace * this.scaleFactor );
            // Zero x centers the column horizontally in this object.
            creatingPosition.x = 0;

            for( int i = 0 ; i < this.cellCount ; i++ )
            {
                GameObject go = Instantiate( this.cellPrefab ) as GameObject;
                go.transform.parent = this.gameObject.transform;
                go.transform.localScale = this.cellPrefab.transform.localScale;
                go.transform.localRotation = this.cellPrefab.transform.localRotation;
                // Width example: a background of 120 with offset 4 gives 112, which is then capped
                // to 110.
                go.GetComponent<UISprite>().width = this.backgroundPanel.width - this.cellWidthBgOffset * 2;
                var panel = go.GetComponent<UISprite>();
                if( panel.width > maxCellWidth )
                    panel.width = maxCellWidth;
                // Height example: 540 / 6 = 90, plus 1 gives 91. With 7 cells, 1 + 77.14 truncates
                // to 78. With a cellCount of zero the loop never runs and the list is empty.
                panel.height = (int)( 1 + cellActiveSpace / this.cellCount );
                // Cells step down by height plus cellDYOffset. For example, with height 91 and
                // offset 5, cell 0's center is 45 below the start (integer halving), and cell 1's
                // is 141.
                go.transform.localPosition = creatingPosition + Vector3.down * ( panel.height / 2 + ( i ) * ( panel.height + this.cellDYOffset ) );
                go.GetComponent<UICellItemController>().InitCell( panel.width, panel.height );
                cellsArray.Add( go.GetComponent<UICellItemController>() );
            }        

            return cellsArray;
        }
    }
}
