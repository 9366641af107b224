// Stand-in for NGUI (Tasharen Entertainment): plain state, no rendering.
public class UILabel : UIWidget
{
    public string text = "";
}
