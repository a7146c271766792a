// Stand-in for the NGUI interface kit: the widget, sprite and touch members that src/ reads.
// Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Vector3 worldCenter
    {
        get { return transform.position; }
    }
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public static class UICamera
{
    /// <summary>
    /// Set by the host before it sends a touch.
    /// </summary>
    public static Vector2 lastTouchPosition;
}
