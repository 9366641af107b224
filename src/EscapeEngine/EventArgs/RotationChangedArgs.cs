/*
 * Carries no data; handlers read the new rotation from the sending object.
 */
namespace EscapeEngine.EventArgs
{
    public class RotationChangedArgs : System.EventArgs
    {
    }
}
