/*
 * A single leaderboard row that fills a rank badge, a role head icon, a name and a score. It sizes
 * the head icon from a fixed table and the badge by the row's position. InitItemDec sets
 * everything at once, while SetScore, UpdateIcon and UpdateRankIcon change one part later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankItemInfo : MonoBehaviour
{
    public UISprite RankIcon;
    public UISprite Icon;
    public UILabel Name;
    public UILabel Score;
    /// <summary>
    /// 将角色头像 与 对应的头像图标长宽匹配
    /// </summary>
    public static IDictionary<string, Vector2> roleIconSizeMap = new Dictionary<string, Vector2>
                                                                     {
                                                                         {"Head_Son", new Vector2(45, 50)},
                                                                         {"Head_Dad", new Vector2(34, 53)},
                                                                         {"Head_Mum", new Vector2(53, 53)},
                                                                         {"Head_Candy", new Vector2(68, 52)},
                                                                         {"Head_Ming", new Vector2(52, 51)},
                                                                         {"Head_Teacher", new Vector2(49, 51)},
                                                                         {"Head_Hero", new Vector2(36, 52)},
                                                                         {"Head_Panda", new Vector2(49, 51)}
                                                                     };
    /// <summary>
    /// Atlas holding the highlight background used for the player's own row.
    /// </summary>
    [SerializeField]
    private UIAtlas atlas4RoleBG;

    /// <summary>
    /// 初始化
    /// </summary>
    public void InitItemDec(string _rankIconName, string _iconName, string _name, int _score, bool _roleSelf = false)
    {
        RankIcon.spriteName = _rankIconName;
        UpdateIcon(_iconName);
        Name.SetText(_name);
        Score.SetText(_score);
        // For the player's own row, the icons are lifted 10 depth levels and the background is
        // switched to the highlight; the depth increase adds up if the same row is initialised
        // more than once.
        if (_roleSelf)
        {
            RankIcon.depth += 10;
            Icon.depth += 10;
            // Expects the row's first child to carry the background UISprite.
            UISprite bgSprite = transform.GetChild(0).GetComponent<UISprite>();
            bgSprite.atlas = atlas4RoleBG;
            bgSprite.spriteName = "Panel_Yellow";
        }
    }
    /// <summary>
    /// 设置分数
    /// </summary>
    public void SetScore(int _score)
    {
        Score.SetText(_score);
    }
    /// <summary>
    /// 更新机器人图标
    /// </summary>
    public void UpdateIcon(string _iconName)
    {
        Icon.spriteName = _iconName;
        // Width and height come from the table; Head_Dad gives 34 by 53.
        Icon.width = (int)roleIconSizeMap[_iconName].x;
        Icon.height = (int)roleIconSizeMap[_iconName].y;
    }

    /// <summary>
    /// 更新图标形状和尺寸
    /// </summary>
    public void UpdateRankIcon(string _rankIconName, int _rankIndex)
    {
        RankIcon.spriteName = _rankIconName;
        // Resizes after renaming so the new badge gets the size for its position.
        ResizeRankIcon(_rankIndex);
    }

    /// <summary>
    /// 根据排行榜中的位置大小改变图标形状和尺寸
    /// </summary>
    public void ResizeRankIcon(int _rankIndex)
    {
        // Indices 0 to 2 get the large 69 by 59 badge, and every index from 3 on gets the small 26
        // by 34 one.
        if (_rankIndex >= 3)
        {
            RankIcon.width = 26;
            RankIcon.height = 34;
        }
        else
        {
            RankIcon.width = 69;
            RankIcon.height = 59;
        }
    }
}
