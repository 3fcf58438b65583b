using UnityEngine;

/// <summary>
/// Offers the newer version that the server names; updating opens its download page.
/// </summary>
public class NewVersionTip : PopTip
{
    public void Show()
    {
        Show(true);
    }

    public void Invoke_Update()
    {
        Application.OpenURL(GameUIController.m_pIns.url);
        Invoke_Close();
    }
}
