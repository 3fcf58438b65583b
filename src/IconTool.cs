/*
 * Maps game enum values, integer IDs and composite string keys to UI sprite names through static
 * lookup tables. Most lookups go through GetValueByKey with a caller-supplied fallback. All chip
 * overloads funnel into one table, role icons come from hero data, and currency icons come from a
 * direct comparison.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class IconTool
{
    #region SpriteName

    /// <summary>
    /// Chip sprites shared by the ChipType, StudyItemType and string overloads; a key outside these
    /// eight entries gets the fallback passed in.
    /// </summary>
    private static IDictionary<ChipType, string> chipTypeIconNameMap = new Dictionary<ChipType, string>
    {
        {ChipType.Coin, "Icon_Gold"},
        {ChipType.Gem, "Icon_Candy"},
        {ChipType.FatherChip, "Fragment_Dad"},
        {ChipType.MotherChip, "Fragment_Mum"},
        {ChipType.SugarChip, "Fragment_Mianhuatang"},
        {ChipType.XiaoMingChip, "Fragment_Xiaoming"},
        {ChipType.MeiXianChip, "Fragment_Meixian"},
        {ChipType.PanadaChip, "Fragment_Panda"},
    };

    public static string GetIconName(ChipType _chipType)
    {
        return chipTypeIconNameMap.GetValueByKey(_chipType, string.Empty);
    }

    public static string GetIconName(StudyItemType _siChipType)
    {
        // Casts straight to ChipType, so a match is found only when both enums give the same chip
        // the same numeric value.
        return chipTypeIconNameMap.GetValueByKey((ChipType) _siChipType, string.Empty);
    }

    public static string GetIconName(string _chipTypeName)
    {
        // The name is turned into a ChipType first and then looked up in the chip table like any
        // other value.
        return GetIconName(_chipTypeName.Convert2EnumType<ChipType>());
    }

    public static string GetIconName(CURRENCY_TYPE _type)
    {
        // Any currency other than GEM gets the gold sprite.
        return _type == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";
    }

    public static string GetRoleIconName(int _roleType, string _defaultIconName = "")
    {
        return HeroManager.Instance.GetHeroInfo(_roleType).NameIcon;
    }

    public static string GetRoleIconName(PKNPCType _npcType, string _defaultIconName = "")
    {
        // Casts the NPC type to the integer role index used by hero data.
        return GetRoleIconName((int)_npcType, _defaultIconName);
    }

    private static IDictionary<int, string> championIconMap = new Dictionary<int, string>
    {
        {1, "Icon_Kindergarten"},
        {2, "Icon_Xiaoxue"},
        {3, "Icon_Zhongxue"},
        {4, "Icon_Daxue"},
    };

    public static string GetChampionIconName(int _type, string _defaultIconName = "")
    {
        return championIconMap.GetValueByKey(_type, _defaultIconName);
    }

    /// <summary>
    /// Keyed by theme ID; ContrastItem reads its goal icons here, so theme 3 yields Icon_Fruit.
    /// </summary>
    private static IDictionary<int, string> goalIconMap = new Dictionary<int, string>
    {
        {1, "Icon_Distance"},
        {2, "Icon_Gold"},
        {3, "Icon_Fruit"},
        {4, "Icon_NO."},
        {5, "Icon_Hen"}
    };

    public static string GetGoalIconName(int _type, string _defaultIconName = "")
    {
        return goalIconMap.GetValueByKey(_type, _defaultIconName);
    }

    private static IDictionary<int, string> newRoleIconMap = new Dictionary<int, string>
    {
        {1, "Role_Datou"},
        {2, "Role_Dad"},
        {3, "Role_Mum"},
        {4, "Role_Mianhuatang"},
        {5, "Role_Xiaoming"},
        {6, "Role_Meixian"},
        {7, "Role_Tiemian"},
        {8, "Role_Dudu"},
    };

    public static string GetNewRoleIconName(int _type, string _defaultIconName = "")
    {
        return newRoleIconMap.GetValueByKey(_type, _defaultIconName);
    }

    /// <summary>
    /// Keys 1 and 7 have no entry, so those role types get the fallback, unlike in the full role
    /// table above.
    /// </summary>
    private static IDictionary<int, string> roleChipMap = new Dictionary<int, string>
    {
        {2, "Fragment_Dad"},
        {3, "Fragment_Mum"},
        {4, "Fragment_Mianhuatang"},
        {5, "Fragment_Xiaoming"},
        {6, "Fragment_Meixian"},
        {8, "Fragment_Panda"},
    };

    public static string GetRoleChipMap(int _type, string _defaultIconName = "")
    {
        return roleChipMap.GetValueByKey(_type, _defaultIconName);
    }

    /// <summary>
    /// Keys join a role type and a second number with an underscore; for role 6, "6_3" gives
    /// Role_Meixian_Alice while "6_2" gives Role_Meixian.
    /// </summary>
    private static IDictionary<string, string> newRoleIconDic = new Dictionary<string, string>()
    {

        {"1_2", "Role_Datou"},
        {"1_3", "Role_Datou_JinGang"},

        {"2_2", "Role_Dad"},

        {"3_2", "Role_Mum"},

        {"4_2", "Role_Mianhuatang"},

        {"5_2", "Role_Xiaoming"},

        {"6_2", "Role_Meixian"},
        {"6_3", "Role_Meixian_Alice"},
        
        {"7_2", "Role_Tiemian"},

        {"8_2", "Role_Dudu"}
    };

    public static string GetSuitIconName(string _typeRole)
    {
        // The caller must build the key in exactly that form; any other string gets the empty
        // fallback.
        return newRoleIconDic.GetValueByKey(_typeRole , string.Empty);
    }


    #endregion
}
