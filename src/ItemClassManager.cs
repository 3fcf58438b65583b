/*
 * Fronts the item data. ItemConfigInfo, loaded from XML, holds each item's per-level effect and
 * prices, and ItemRunningInfo holds the counts and current levels. Each getter looks up the level
 * row at the item's current level. Both are built in Awake, so callers need this component to have
 * woken first.
 */
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The items of the game: how many the player holds, their levels, prices and effects.
/// </summary>
public class ItemClassManager : MonoBehaviour
{
    public static ItemClassManager m_pIns = null;
    public ItemConfigInfo ItemConfigObj { get; private set; }
    public ItemRunningInfo ItemRunningObj { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ItemConfigObj = new ItemConfigInfo();
        ItemRunningObj = new ItemRunningInfo(ItemConfigObj);
    }

    /// <summary>
    /// Indexes the item's level list by its current level, so level 0 is the item's first Level
    /// element.
    /// </summary>
    private ItemInfoAdvance curLevelInfo(int _type)
    {
        return ItemConfigObj.ItemConfigMap[_type][GetCurLevel(_type)];
    }

    public int GetItemSurplusNumber(int _type)
    {
        return ItemRunningObj.GetItemSurplusNumber(_type);
    }

    public bool GetItem(int _type, int _num = 1, bool _save = true)
    {
        return ItemRunningObj.GetItem(_type, _num, _save);
    }

    /// <summary>
    /// Multiplies each currency of the unit price by _num, so a GOLD:200 price with _num 3 gives
    /// GOLD:600, and the config's own array stays unchanged.
    /// </summary>
    public CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(int _type, int _num = 1)
    {
        var price = curLevelInfo(_type).Price;
        var need = new CurrencyTypeValuePair[price.Length];
        for (int i = 0; i < price.Length; i++) need[i] = new CurrencyTypeValuePair(price[i].CurrencyType, price[i].CurrencyValue * _num);
        return need;
    }

    public CurrencyTypeValuePair[] GetCurrencyNeed4Upgrade(int _type)
    {
        return curLevelInfo(_type).UpgradePrice;
    }

    public float GetEffectValue(int _type)
    {
        return curLevelInfo(_type).EffectValue;
    }

    public string GetItemName(int _type)
    {
        return ItemConfigObj.NameMap[_type];
    }

    public string GetItemDesc(int _type)
    {
        return ItemConfigObj.DescMap[_type];
    }

    public int GetCurLevel(int _type)
    {
        return ItemRunningObj.ItemTypeLevelMap[_type];
    }

    /// <summary>
    /// Levels count from 0, so an item with 4 Level elements tops out at 3.
    /// </summary>
    public int GetMaxLevel(int _type)
    {
        return ItemConfigObj.ItemConfigMap[_type].Count - 1;
    }

    public bool IsMaxLevel(int _type)
    {
        return GetCurLevel(_type) >= GetMaxLevel(_type);
    }

    /// <summary>
    /// At max level nothing happens, which keeps curLevelInfo within the level list.
    /// </summary>
    public void UpgradeItem(int _type)
    {
        if (!IsMaxLevel(_type)) ItemRunningObj.Upgrade(_type);
    }
}
