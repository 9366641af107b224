// Stand-in for NGUI (Tasharen Entertainment): plain state, no rendering.
public class UISprite : UIWidget
{
    public string spriteName;
}
