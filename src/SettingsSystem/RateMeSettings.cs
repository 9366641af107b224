/*
 * Holds one settable string property, URL.
 */
namespace EscapeEngine
{
    public class RateMeSettings
    {
        public string URL { get; set; }
    }
}
