using System.Collections.Generic;
using GameLogicNew.ItemLogic;

/// <summary>
/// The items the player holds and the level of each, saved as ItemNum&lt;name&gt; and
/// ItemLevel&lt;name&gt;.
/// </summary>
public class ItemRunningInfo
{
    public IDictionary<int, int> ItemTypeLevelMap { get; private set; }
    private readonly IDictionary<int, int> itemNumMap = new Dictionary<int, int>();
    private readonly ItemConfigInfo config;

    public ItemRunningInfo(ItemConfigInfo _config)
    {
        config = _config;
        ItemTypeLevelMap = new Dictionary<int, int>();
        foreach (int type in _config.ItemConfigMap.Keys)
        {
            itemNumMap[type] = LocalInfoLogic.m_pIns.GetInt("ItemNum" + ItemType.GetNameByType(type), 0);
            ItemTypeLevelMap[type] = LocalInfoLogic.m_pIns.GetInt("ItemLevel" + ItemType.GetNameByType(type), 0);
        }
    }

    public int GetItemSurplusNumber(int _type)
    {
        return itemNumMap.GetValueByKey(_type);
    }

    /// <summary>True when _num more would pass the item's MaxNum.</summary>
    public bool IsOverMax(int _type, int _num)
    {
        return GetItemSurplusNumber(_type) + _num > config.MaxNumMap[_type];
    }

    /// <summary>
    /// Adds items up to the item's MaxNum; false when that is passed. _save false gives them for
    /// this session only.
    /// </summary>
    public bool GetItem(int _type, int _num, bool _save)
    {
        if (IsOverMax(_type, _num)) return false;
        int num = GetItemSurplusNumber(_type) + _num;
        itemNumMap[_type] = num;
        if (_save) LocalInfoLogic.m_pIns.SetInt("ItemNum" + ItemType.GetNameByType(_type), num);
        return true;
    }

    public bool UseItem(int _type)
    {
        int num = GetItemSurplusNumber(_type);
        if (num <= 0) return false;
        itemNumMap[_type] = num - 1;
        LocalInfoLogic.m_pIns.SetInt("ItemNum" + ItemType.GetNameByType(_type), num - 1);
        return true;
    }

    public void Upgrade(int _type)
    {
        ItemTypeLevelMap[_type]++;
        LocalInfoLogic.m_pIns.SetInt("ItemLevel" + ItemType.GetNameByType(_type), ItemTypeLevelMap[_type]);
    }
}
