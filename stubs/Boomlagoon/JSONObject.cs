// Stand-in for Boomlagoon JSON: only used as the parameter type of FBG_YouTube.VideoPlaybackEvent.
namespace Boomlagoon.JSON
{
    public class JSONObject
    {
    }
}
