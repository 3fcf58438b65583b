using UnityEngine;

/// <summary>
/// Opens a web page (the lantern activity) in the browser.
/// </summary>
public class WebView
{
    public void OpenUrl(string _url)
    {
        Application.OpenURL(_url);
    }
}
