/*
 * Holds one settable integer, SavedLevelIndex.
 */
namespace EscapeEngine
{
    public class UserData
    {
        public int SavedLevelIndex { get; set; }
    }
}
