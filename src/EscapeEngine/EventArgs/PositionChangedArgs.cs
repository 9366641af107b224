/*
 * Carries no data; handlers read the new position from the sending object.
 */
namespace EscapeEngine.EventArgs
{
    public class PositionChangedArgs : System.EventArgs
    {
    }
}
