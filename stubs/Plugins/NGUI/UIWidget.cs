// Stand-in for the NGUI widgets the game uses, written for this project from the game's calls; not
// NGUI's code. Widgets keep their state (colour, text, sprite name, atlas, texture) and draw nothing.
using System.Collections.Generic;
using EngineHost;
using UnityEngine;

[StandIn]
public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text { get { return mText; } set { mText = value ?? ""; } }
}

public class UISprite : UIWidget
{
    public UIAtlas atlas;
    public string spriteName = "";
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
    public Shader shader;
}

// An atlas has the sprites named in spriteNames (the host's table sets them); GetSprite gives null for others.
[StandIn]
public class UIAtlas : MonoBehaviour
{
    public class Sprite { public string name; }

    public List<string> spriteNames = new List<string>();

    public Sprite GetSprite(string name)
    {
        return spriteNames.Contains(name) ? new Sprite { name = name } : null;
    }
}
