using UnityEngine;

/// <summary>
/// Fits the interface, laid out for ManualWidth x ManualHeight, to the screen: the UI is scaled to the
/// screen's height, so a wider screen has more UI units across.
/// </summary>
public class UIBackgroundFit
{
    public const int ManualWidth = 1280;
    public const int ManualHeight = 720;

    /// <summary>
    /// Width of the screen in UI units.
    /// </summary>
    public static float UIWidth
    {
        get { return (float)ManualHeight * Screen.width / Screen.height; }
    }

    /// <summary>
    /// Stretches a background so that it covers the whole screen.
    /// </summary>
    public static void AdaptiveBG(UISprite _bg)
    {
        float scale = Mathf.Max(UIWidth / ManualWidth, 1f);
        _bg.width = Mathf.CeilToInt(ManualWidth * scale);
        _bg.height = Mathf.CeilToInt(ManualHeight * scale);
    }

    /// <summary>
    /// Keeps a currency counter at the same distance from its side of the screen.
    /// </summary>
    public static void AdaptiveCoinGem(GameObject _obj)
    {
        Vector3 pos = _obj.transform.localPosition;
        pos.x += Mathf.Sign(pos.x) * (UIWidth - ManualWidth) / 2f;
        _obj.transform.localPosition = pos;
    }
}
