/*
 * A serialized rule that binds a location event to an action, with a once-only flag.
 */
namespace EscapeEngine
{
    /// <summary>
    /// Class LocationOperation.
    /// </summary>
    [System.Serializable]
    public class LocationOperation
    {
        public LocationEvent LocationEvent;
        public GameplayAction LocationAction;
        public bool IsOnlyOnce;
    }
}
