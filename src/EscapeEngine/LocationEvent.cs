/*
 * Moments a LocationOperation can react to: entering or leaving a location.
 */
namespace EscapeEngine
{
    public enum LocationEvent
    {
        EnterLocation,
        LeaveLocation
    }
}
