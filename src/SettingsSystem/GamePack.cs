/*
 * Holds an open flag and a level list; both getters read Levels directly, so it must be set before
 * use.
 */
using System.Collections.Generic;

namespace EscapeEngine
{
    public class GamePack
    {
        public bool IsPackOpen { get; set; }

        public List<GameLevel> Levels { get; set; }

        public int GetLevelsCount()
        {
            return Levels.Count;
        }

        public GameLevel GetLevelByIndex(int index)
        {
            return Levels[index];
        }
    }
}
