/*
 * Builds SkillMap once, in the constructor, from each Skill element's ST, DE and EV attributes.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The skills of Resources/XML/Skill, keyed by type.
/// </summary>
public class SkillConfig
{
    public IDictionary<SkillType, SkillUnit> SkillMap = new Dictionary<SkillType, SkillUnit>();

    public SkillConfig()
    {
        var xml = new XmlDocument();
        xml.LoadXml(((TextAsset)Resources.Load("XML/Skill")).text);
        foreach (XmlElement element in xml.SelectNodes("Skills/Skill"))
        {
            var type = element.GetAttribute("ST").Convert2EnumType<SkillType>();
            // Add throws if two elements share an ST value.
            SkillMap.Add(type, new SkillUnit(element.GetAttribute("DE"), element.GetAttribute("EV")));
        }
    }
}
