// Stand-in of NGUI's UI2DSprite (Tasharen Entertainment), written from the calls in src/; not NGUI's code.
// A UI widget that shows a Unity sprite: it holds the sprite and its color (white unless set). The stand-in
// engine draws nothing, so neither is drawn.
using UnityEngine;

public class UI2DSprite : UIRect
{
    [SerializeField]
    private Sprite mSprite;
    [SerializeField]
    private Color mColor = Color.white;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }
}
