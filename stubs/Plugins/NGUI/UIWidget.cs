// Stands in for NGUI's UIWidget, UILabel, UISprite and UITexture (headless: values are held, nothing is drawn).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public virtual Texture mainTexture { get; set; }

    public float alpha
    {
        get { return color.a; }
        set { Color c = color; c.a = value; color = c; }
    }

    // NGUI 2 widgets take their size from the transform's scale: pixel-perfect means texture size.
    public virtual void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0)
            transform.localScale = new Vector3(tex.width, tex.height, 1f);
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int lineWidth;
}

public class UISprite : UIWidget
{
    public string spriteName = "";
}

public class UITexture : UIWidget
{
}
