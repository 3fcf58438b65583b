using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The rank table (Resources/XML/Rank): the rivals above the player, best first. Rank r's rival
/// is at index r-1; each carries the award for climbing past it.
/// </summary>
public class RankInfo
{
    public class EveryRankingInfo
    {
        public string IconName;
        public string Name;
        public int Score;
        public RankAward Award;
    }

    private static List<EveryRankingInfo> rankConfigLst;

    public static List<EveryRankingInfo> RankConfigLst
    {
        get
        {
            if (rankConfigLst == null)
            {
                rankConfigLst = load();
            }
            return rankConfigLst;
        }
    }

    private static List<EveryRankingInfo> load()
    {
        var lst = new List<EveryRankingInfo>();
        var xml = new XmlDocument();
        xml.LoadXml(((TextAsset)Resources.Load("XML/Rank")).text);
        foreach (XmlElement element in xml.SelectNodes("Ranks/Rank"))
        {
            lst.Add(new EveryRankingInfo
            {
                IconName = element.GetAttribute("Icon"),
                Name = element.GetAttribute("Name"),
                Score = int.Parse(element.GetAttribute("Score")),
                Award = new RankAward(element),
            });
        }
        return lst;
    }
}
