/*
 * Holds one settable list of GamePack objects.
 */
using System.Collections.Generic;

namespace EscapeEngine
{
    public class GamePacks
    {
        public List<GamePack> Packs { get; set; }
    }
}
