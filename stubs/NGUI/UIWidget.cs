// Stand-in for NGUI (Tasharen Entertainment): plain state, no rendering.
using UnityEngine;

public class UIWidget : UIRect
{
    public int width = 100;
    public int height = 100;
    public Color color = Color.white;
}
