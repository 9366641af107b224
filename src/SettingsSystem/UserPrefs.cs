/*
 * Holds two mute flags, a WasRate flag and LastRateLevel.
 */
namespace EscapeEngine
{
    public class UserPrefs
    {
        public bool MuteSFX { get; set; }

        public bool MuteMusic { get; set; }

        public bool WasRate { get; set; }

        public int LastRateLevel { get; set; }
    }
}
