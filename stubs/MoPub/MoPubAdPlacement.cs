// Stand-in for the prime31 MoPub Android plugin: where a banner sits.
public enum MoPubAdPlacement
{
    TopCenter,
    Centered,
    BottomCenter
}
