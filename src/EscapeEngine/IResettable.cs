/*
 * Contract for objects that can return to a starting state.
 */
namespace EscapeEngine
{
    public interface IResettable
    {
        void Reset();
    }
}
