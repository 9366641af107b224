/*
 * Key strings for the banner and interstitial ad units.
 */
namespace EscapeEngine
{
    public class AdsSettings
    {
        public string MoPubAdKey { get; set; }

        public string MoPubIntersticialKey { get; set; }
    }
}
