// Stand-in for the FBG YouTube plugin: no video player here, so the event is never raised.
using System;

namespace FBG
{
    public class FBG_YouTube
    {
#pragma warning disable CS0067 // never raised: no video player here
        public static event Action<Boomlagoon.JSON.JSONObject> VideoPlaybackEvent;
#pragma warning restore CS0067
    }
}
