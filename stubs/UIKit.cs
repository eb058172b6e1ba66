// Stand-in for the UI kit the scripts draw their HUD with: widgets keep the values the game sets
// (color, text, sprite, fill); nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
    public float fillAmount = 1f;
}

public class TweenScale : MonoBehaviour
{
    public float tweenFactor;
}

/// <summary>The unscaled frame time, so UI keeps moving while the time scale is lowered.</summary>
public static class RealTime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
