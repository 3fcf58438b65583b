/*
 * Parses Resources/XML/ItemConfig.xml once, at construction, into four maps keyed by the type that
 * ItemType.GetTypeByName gives for each Item's Type attribute. Each level list keeps the order of
 * its Level elements, which ItemClassManager indexes by the current level.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The items' data from Resources/XML/ItemConfig.xml: an Item (Type, Name, Desc, MaxNum) per item
/// type with a Level (Effect, Price, Upgrade) per level.
/// </summary>
public class ItemConfigInfo
{
    public IDictionary<int, List<ItemInfoAdvance>> ItemConfigMap { get; private set; }
    public IDictionary<int, string> NameMap { get; private set; }
    public IDictionary<int, string> DescMap { get; private set; }
    public IDictionary<int, int> MaxNumMap { get; private set; }

    public ItemConfigInfo()
    {
        ItemConfigMap = new Dictionary<int, List<ItemInfoAdvance>>();
        NameMap = new Dictionary<int, string>();
        DescMap = new Dictionary<int, string>();
        MaxNumMap = new Dictionary<int, int>();
        var doc = new XmlDocument();
        doc.LoadXml(Resources.Load<TextAsset>("XML/ItemConfig").text);
        // A repeated Type overwrites the earlier entry in every map.
        foreach (XmlElement item in doc.DocumentElement.GetElementsByTagName("Item"))
        {
            int type = ItemType.GetTypeByName(item.GetAttribute("Type"));
            NameMap[type] = item.GetAttribute("Name");
            DescMap[type] = item.GetAttribute("Desc");
            // 99 is the value passed for an Item without MaxNum.
            MaxNumMap[type] = int.Parse(item.GetAttributeValue("MaxNum", "99"));
            var levels = new List<ItemInfoAdvance>();
            // GetElementsByTagName searches all descendants, not only direct children.
            foreach (XmlElement level in item.GetElementsByTagName("Level"))
            {
                levels.Add(new ItemInfoAdvance
                {
                    EffectValue = float.Parse(level.GetAttribute("Effect"), System.Globalization.CultureInfo.InvariantCulture),
                    Price = level.GetAttributeValue("Price", "GOLD:0").Conver2CurrencyTypeValuePairArr(),
                    UpgradePrice = level.GetAttributeValue("Upgrade", "GOLD:0").Conver2CurrencyTypeValuePairArr(),
                });
            }
            ItemConfigMap[type] = levels;
        }
    }
}
