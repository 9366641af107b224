// Stand-in for the prime31 MoPub Android plugin's event manager: only the failed event is ever raised.
using System;
using UnityEngine;

public class MoPubAndroidManager : MonoBehaviour
{
#pragma warning disable CS0067 // never raised: no ad is ever loaded here
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialShownEvent;
    public static event Action onInterstitialClickedEvent;
    public static event Action onInterstitialDismissedEvent;
#pragma warning restore CS0067
    public static event Action onInterstitialFailedEvent;

    internal static void RaiseInterstitialFailed()
    {
        onInterstitialFailedEvent?.Invoke();
    }
}
