/*
 * Shows the boss HP bar through one sprite's value, and shows one coming-boss icon picked by the
 * boss count.
 */
using UnityEngine;

/// <summary>
/// The boss's HP bar and the icons of the coming bosses.
/// </summary>
public class BossViewLogic : MonoBehaviour
{
    public static BossViewLogic m_pIns = null;
    public UISprite HPSprite;
    public GameObject[] BossIcons;

    void Awake()
    {
        m_pIns = this;
    }

    public void ShowHP(float _value)
    {
        HPSprite.gameObject.SetActive(true);
        HPSprite.SetValue(_value);
    }

    public void HideHP()
    {
        HPSprite.gameObject.SetActive(false);
    }

    public void ShowBossIcon(int _bossNum)
    {
        HideAllBossIcon();
        // The count wraps: with three icons, boss 4 shows icon 1. An empty array shows no icon.
        if (BossIcons.Length > 0) BossIcons[_bossNum % BossIcons.Length].SetActive(true);
    }

    public void HideAllBossIcon()
    {
        foreach (var icon in BossIcons) icon.SetActive(false);
    }
}
