using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// The game's extension methods and shared helpers.
/// </summary>
public static class ExMethod
{
    /// <summary>
    /// Shows a value's text on a label.
    /// </summary>
    public static void SetText(this UILabel _label, object _value)
    {
        _label.text = _value == null ? string.Empty : _value.ToString();
    }

    /// <summary>
    /// Appends a value's text to a label.
    /// </summary>
    public static void AddText(this UILabel _label, object _value)
    {
        _label.text += _value == null ? string.Empty : _value.ToString();
    }

    /// <summary>
    /// Shows a sprite of an atlas at its own size, scaled down so that its longer side is at most _max.
    /// </summary>
    public static void SetSpriteDynamicMax(this UISprite _sprite, UIAtlas _atlas, string _spriteName, int _max)
    {
        _sprite.atlas = _atlas;
        _sprite.spriteName = _spriteName;
        _sprite.MakePixelPerfect();
        int longer = Mathf.Max(_sprite.width, _sprite.height);
        if (longer > _max)
        {
            _sprite.width = _sprite.width * _max / longer;
            _sprite.height = _sprite.height * _max / longer;
        }
    }

    /// <summary>
    /// Fills a bar sprite to _value (0 to 1).
    /// </summary>
    public static void SetValue(this UISprite _sprite, float _value)
    {
        _sprite.fillAmount = _value;
    }

    /// <summary>
    /// Shows a texture on an object's renderer.
    /// </summary>
    public static void ChangeTex(this GameObject _obj, Texture _tex)
    {
        _obj.GetComponent<Renderer>().material.mainTexture = _tex;
    }

    /// <summary>
    /// Shows a time span as hours, minutes and seconds of two digits each.
    /// </summary>
    public static void SetTimeStr(this TimeSpan _span, ref UILabel _hours, ref UILabel _minutes, ref UILabel _seconds)
    {
        _hours.SetText(((int)_span.TotalHours).ToString("00"));
        _minutes.SetText(_span.Minutes.ToString("00"));
        _seconds.SetText(_span.Seconds.ToString("00"));
    }

    public static TValue GetValueByKey<TKey, TValue>(this IDictionary<TKey, TValue> _map, TKey _key, TValue _default = default(TValue))
    {
        TValue value;
        return _map.TryGetValue(_key, out value) ? value : _default;
    }

    /// <summary>
    /// The first key holding _value, or the key type's default.
    /// </summary>
    public static TKey GetKeyByValue<TKey, TValue>(this IDictionary<TKey, TValue> _map, TValue _value)
    {
        foreach (var pair in _map)
        {
            if (EqualityComparer<TValue>.Default.Equals(pair.Value, _value))
            {
                return pair.Key;
            }
        }
        return default(TKey);
    }

    public static T Convert2EnumType<T>(this string _name)
    {
        return (T)Enum.Parse(typeof(T), _name);
    }

    public static string GetAttributeValue(this XmlElement _element, string _name, string _default)
    {
        return _element.HasAttribute(_name) ? _element.GetAttribute(_name) : _default;
    }

    /// <summary>
    /// Reads prices written as "TYPE:VALUE;TYPE:VALUE", TYPE a CURRENCY_TYPE name.
    /// </summary>
    public static CurrencyTypeValuePair[] Conver2CurrencyTypeValuePairArr(this string _str)
    {
        var list = new List<CurrencyTypeValuePair>();
        foreach (string pair in _str.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] parts = pair.Split(':');
            list.Add(new CurrencyTypeValuePair(parts[0].Convert2EnumType<CURRENCY_TYPE>(), int.Parse(parts[1])));
        }
        return list.ToArray();
    }

    private static IDictionary<ChipType, string> chipDescMap;

    /// <summary>
    /// Builds the texts that GetDesc shows.
    /// </summary>
    public static void Init()
    {
        chipDescMap = new Dictionary<ChipType, string>
        {
            {ChipType.FatherChip, "爸爸碎片"}, {ChipType.MotherChip, "妈妈碎片"}, {ChipType.SugarChip, "棉花糖碎片"},
            {ChipType.XiaoMingChip, "小明碎片"}, {ChipType.MeiXianChip, "美仙碎片"}, {ChipType.PanadaChip, "熊猫碎片"},
            {ChipType.Coin, "金币"}, {ChipType.Gem, "棒棒糖"}, {ChipType.Cu, "铜牌"}, {ChipType.Ag, "银牌"}, {ChipType.Au, "金牌"},
            {ChipType.SonCloth, "儿子新装"}, {ChipType.SonCloth_JG, "儿子金刚装"}, {ChipType.BHFatherCloth, "爸爸新装"},
            {ChipType.MotherCloth, "妈妈新装"}, {ChipType.SuagrCloth, "棉花糖新装"}, {ChipType.XiaoMingCloth, "小明新装"},
            {ChipType.MeiXianCloth, "美仙新装"}, {ChipType.MeiXianCloth_Alice, "美仙爱丽丝装"}, {ChipType.IronFaceManCloth, "铁面侠新装"},
            {ChipType.PandaCloth, "熊猫新装"},
        };
    }

    public static string GetDesc(this ChipType _type)
    {
        return chipDescMap.GetValueByKey(_type, _type.ToString());
    }

    public static bool IsRoleChip(this StudyItemType _type)
    {
        return _type <= StudyItemType.PanadaChip;
    }

    #region currency
    /// <summary>
    /// True when the player holds every amount; else the not-enough offer pops up for the first
    /// currency that is short.
    /// </summary>
    public static bool IsCurrencyEnough(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _map, params CurrencyTypeValuePair[] _need)
    {
        foreach (var need in _need)
        {
            if (_map[need.CurrencyType].CurrencyValue < need.CurrencyValue)
            {
                PopPackageLogic.m_pIns.ShowNeedMoreCoinCandy(need.CurrencyType, need.CurrencyValue);
                return false;
            }
        }
        return true;
    }

    public static bool IsCurrencyEnoughNoPop(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _map, CurrencyTypeValuePair[] _need)
    {
        foreach (var need in _need)
        {
            if (_map[need.CurrencyType].CurrencyValue < need.CurrencyValue)
            {
                return false;
            }
        }
        return true;
    }

    public static bool IsCurrencyEnoughNoPop(this CurrencyTypeValuePair[] _need, IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _map)
    {
        return _map.IsCurrencyEnoughNoPop(_need);
    }

    /// <summary>
    /// The check before buying a hero and a suit together, after the gem exchange: both prices at once.
    /// </summary>
    public static bool IsCurrencyEnoughForDT(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _map, CurrencyTypeValuePair[] _need)
    {
        return _map.IsCurrencyEnoughNoPop(_need);
    }

    public static void UseCurrency(this IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _map, params CurrencyTypeValuePair[] _cost)
    {
        foreach (var cost in _cost)
        {
            _map[cost.CurrencyType].AddCurrency(-cost.CurrencyValue);
        }
    }
    #endregion

    #region saved prefs encoding
    public static string Base64Encry(this string _str)
    {
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(_str));
    }

    public static string Base64Decry(this string _str)
    {
        return Encoding.UTF8.GetString(Convert.FromBase64String(_str));
    }

    private const int intKey = 0x5A3C96E1;

    public static int IntEncry(this int _value)
    {
        return _value ^ intKey;
    }

    public static int IntDecry(this int _value)
    {
        return _value ^ intKey;
    }
    #endregion
}
