// Stand-in for the VisualGUI widget library: the GUI library is not here, and nothing is drawn.
// The widgets keep the state the game's scripts set; a click from the host sends "OnClick"
// to the button's object when the button is active and not greyed.
using UnityEngine;

public class VWidget : MonoBehaviour
{
    public bool active = true;
    public bool visible = true;
    public float alpha = 1.0f;
    public float rotation;
    public Rect screenLocation;
    public float scale = 1.0f;
    public bool dirty;

    public void SetDirty()
    {
        dirty = true;
    }

    public void SetScale(float value)
    {
        scale = value;
        SetDirty();
    }
}

public class VButton : VWidget
{
    public string text;
    public bool greyed;
    public GUIStyle style;

    public void Click()
    {
        if (active && !greyed)
        {
            SendMessage("OnClick");
        }
    }
}

public class VLabel : VWidget
{
    public string text;
}

public class VTexture : VWidget
{
    public Texture texture;
}

public class VFillingBar : VWidget
{
    public float currentValue;
}
