/*
 * Holds one settable integer, CollectedItemsCount.
 */
namespace EscapeEngine
{
    public class ItemSettings
    {
        public int CollectedItemsCount { get; set; }
    }
}
