/*
 * A serialized rule that pairs an input event with an action. It can be limited to once only and
 * can name a held inventory or gameplay object.
 */
using System;

namespace EscapeEngine
{
    [Serializable]
    public class GameplayOperation
    {
        public GameplayEvent GameEvent;
        public GameplayAction GameAction;
        public bool IsOnlyOnce;
        public InventoryObject HoldingInventoryObject;
        public GameplayObject HoldingGameplayObject;
    }
}
