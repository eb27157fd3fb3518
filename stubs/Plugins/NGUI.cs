// Replacement for NGUI's widgets: labels, sprites, textures, buttons, inputs, toggles, panels and scroll views,
// keeping only the state the game's scripts read and write.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public UIGeometry geometry = new UIGeometry();
    int mWidth = 100, mHeight = 100;

    public float alpha { get { return color.a; } set { color.a = value; } }
    public int width { get { return mWidth; } set { mWidth = value; } }
    public int height { get { return mHeight; } set { mHeight = value; } }

    public virtual void MakePixelPerfect() { }
}

public class UIGeometry
{
    public List<Vector3> verts = new List<Vector3>();
}

public class UILabel : UIWidget
{
    public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }

    public string text = "";
    public int fontSize = 20;
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    public Overflow overflowMethod = Overflow.ShrinkContent;

    // Deterministic measure: width = longest line × fontSize, height = lines × fontSize.
    public void AssumeNaturalSize()
    {
        string[] lines = (text ?? "").Split('\n');
        int longest = 0;
        foreach (string l in lines) if (l.Length > longest) longest = l.Length;
        width = longest * fontSize;
        height = lines.Length * fontSize;
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;

    public override void MakePixelPerfect()
    {
        if (mainTexture == null) return;
        width = mainTexture.width;
        height = mainTexture.height;
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public Color defaultColor = Color.white;
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public bool isEnabled = true;

    // A tap sends "OnClick" to the object; the button runs its delegates.
    void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UIInput : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public int fontSize = 20;
    string mValue = "";
    UITexture mCaret;

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == (value ?? "")) return;
            mValue = value ?? "";
            EventDelegate.Execute(onChange);
        }
    }

    // The caret quad sits after the last character (one fontSize per character and per line); no text, no quad.
    public UITexture caret
    {
        get
        {
            if (mCaret == null)
            {
                GameObject go = new GameObject("Caret");
                go.transform.parent = transform;
                mCaret = go.AddComponent<UITexture>();
            }
            List<Vector3> verts = mCaret.geometry.verts;
            verts.Clear();
            if (mValue.Length > 0)
            {
                string[] lines = mValue.Split('\n');
                float x = lines[lines.Length - 1].Length * fontSize;
                float top = -(lines.Length - 1) * fontSize;
                verts.Add(new Vector3(x, top - fontSize, 0f));
                verts.Add(new Vector3(x, top, 0f));
                verts.Add(new Vector3(x + 2f, top, 0f));
                verts.Add(new Vector3(x + 2f, top - fontSize, 0f));
            }
            return mCaret;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    public bool value;
}

public class UIPanel : MonoBehaviour
{
    public Vector2 clipOffset;
    public Vector4 baseClipRegion = new Vector4(0f, 0f, 300f, 200f);

    public Vector4 finalClipRegion
    {
        get { return new Vector4(baseClipRegion.x + clipOffset.x, baseClipRegion.y + clipOffset.y, baseClipRegion.z, baseClipRegion.w); }
    }
}

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    // As NGUI: the view (with its children) moves by the offset and the panel's clip offset moves against it.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
    }

    public void UpdateScrollbars(bool recalculateBounds) { }

    public void ResetPosition()
    {
        UIPanel p = panel;
        MoveRelative(new Vector3(p.clipOffset.x, p.clipOffset.y, 0f));
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}
