// Stand-in for NGUI (Tasharen Entertainment): plain state, no scaling is applied.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public enum Scaling
    {
        PixelPerfect,
        FixedSize
    }

    public Scaling scalingStyle;
    public int manualHeight = 720;
    public int minimumHeight = 320;
    public int maximumHeight = 1536;
}
