/*
 * App-wide numbers: inventory cell count, the two inventory animation times, and how many
 * collectible items count as collected. Each Get method returns the matching property.
 */
namespace EscapeEngine
{
    public class AppSettings
    {
        public int CellsInInventoryCount { get; set; }

        public float AnimationInInventoryTime { get; set; }

        public float AnimationToInventoryTime { get; set; }

        public int CollectibleItemsCount { get; set; }

        public int GetCellsInInventoryCount()
        {
            return CellsInInventoryCount;
        }

        public float GetAnimationInInventoryTime()
        {
            return AnimationInInventoryTime;
        }

        public float GetAnimationToInventoryTime()
        {
            return AnimationToInventoryTime;
        }
    }
}
