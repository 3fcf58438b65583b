using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Resources/XML/Chip: the heroes unlocked by collecting chips, keyed by hero type.
/// </summary>
public class ChipConfig
{
    public IDictionary<int, ChipConfigInfo> ConfigInfoMap = new Dictionary<int, ChipConfigInfo>();

    public ChipConfig()
    {
        var xml = new XmlDocument();
        xml.LoadXml(((TextAsset)Resources.Load("XML/Chip")).text);
        foreach (XmlElement element in xml.SelectNodes("Chips/Chip"))
        {
            var need = new ChipNeed(element.GetAttribute("CT").Convert2EnumType<StudyItemType>(), int.Parse(element.GetAttribute("CC")));
            ConfigInfoMap.Add(HeroType.GetTypeByName(element.GetAttribute("RT")), new ChipConfigInfo { ChipNeedInfo = need });
        }
    }

    /// <summary>
    /// The heroes that this kind of chip unlocks.
    /// </summary>
    public IList<int> GetHeroTypeByChipType(StudyItemType _type)
    {
        var heroes = new List<int>();
        foreach (var pair in ConfigInfoMap)
        {
            if (pair.Value.ChipNeedInfo.CType == _type)
            {
                heroes.Add(pair.Key);
            }
        }
        return heroes;
    }
}
