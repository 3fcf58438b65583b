using UnityEngine;

/// <summary>
/// Dresses an award's icon with its sprite.
/// </summary>
public class MailAwardIconTools : MonoBehaviour
{
    public static MailAwardIconTools m_pIns;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetSprite(ref UISprite _icon, ChipType _type, ATTACHICON_TYPE _iconType)
    {
        _icon.spriteName = IconTool.GetIconName(_type);
        _icon.MakePixelPerfect();
    }
}
