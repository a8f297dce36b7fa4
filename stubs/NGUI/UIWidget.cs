// Stand-in for NGUI (UI library): widgets, labels, sprites and textures keep their values; nothing is drawn.
using System;
using UnityEngine;

[Serializable]
public class AnchorPoint
{
    public int absolute;
}

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int width = 100;
    public int height = 100;
    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();
}

public class UILabel : UIWidget
{
    public enum Effect { None, Outline = 2 }

    public string text = "";
    public Effect effectStyle;
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";

    // Blank art has no pixel size, so only the position snaps to whole units.
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(p.x), (float)Math.Round(p.y), (float)Math.Round(p.z));
    }
}

public class UITexture : UIWidget
{
    public Rect uvRect = new Rect(0, 0, 1, 1);
}

public class UIAtlas : MonoBehaviour
{
}
