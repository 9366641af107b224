/*
 * Plain settable data for one level: scene name, level name and LevelState.
 */
namespace EscapeEngine
{
    public class GameLevel
    {
        public string LevelSceneName { get; set; }

        public string LevelName { get; set; }

        public LevelState CurrentLevelState { get; set; }
    }
}
