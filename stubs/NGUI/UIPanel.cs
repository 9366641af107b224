// Stand-in for NGUI (Tasharen Entertainment): plain state, no rendering.
public class UIPanel : UIRect
{
    public int sortingOrder;
}
