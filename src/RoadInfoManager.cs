using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What each road holds: lines "RoadID prefab tag lane z" of Resources/Road/RoadInfo.txt (the normal
/// roads) and TutorialRoadInfo.txt (the tutorial's roads), and the prefabs they name.
/// </summary>
public class RoadInfoManager
{
    private static RoadInfoManager instance;
    public static RoadInfoManager GetSingleton()
    {
        return instance ?? (instance = new RoadInfoManager());
    }

    private readonly Dictionary<RoadID, List<string[]>> roadItemMap = new Dictionary<RoadID, List<string[]>>();
    private readonly Dictionary<string, GameObject> prefabMap = new Dictionary<string, GameObject>();
    private readonly List<RoadID> normalRoads = new List<RoadID>();

    public void Init()
    {
        normalRoads.Clear();
        normalRoads.AddRange(load("Road/RoadInfo"));
    }

    public void InitTutorialRoad()
    {
        load("Road/TutorialRoadInfo");
    }

    /// <summary>
    /// Loads every prefab that the roads name, so that building a road never waits on a load.
    /// </summary>
    public void InitSync()
    {
        GetPrefab("Road/" + RoadShapeType.Normal);
        foreach (var items in roadItemMap.Values)
            foreach (var item in items) GetPrefab(item[0]);
    }

    private ICollection<RoadID> load(string _path)
    {
        var roads = new Dictionary<RoadID, List<string[]>>();
        foreach (var line in Resources.Load<TextAsset>(_path).text.Split('\n'))
        {
            var words = line.Trim().Split(new[] { ' ', '\t' }, System.StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 5 || words[0].StartsWith("#")) continue;
            var id = words[0].Convert2EnumType<RoadID>();
            if (!roads.ContainsKey(id)) roads[id] = new List<string[]>();
            roads[id].Add(new[] { words[1], words[2], words[3], words[4] });
        }
        foreach (var pair in roads) roadItemMap[pair.Key] = pair.Value;
        return roads.Keys;
    }

    /// <summary>
    /// Each item: prefab path, tag, lane (-1, 0, 1) and distance from the road's start.
    /// </summary>
    public IList<string[]> GetRoadItems(RoadID _road)
    {
        return roadItemMap.GetValueByKey(_road, new List<string[]>());
    }

    public GameObject GetPrefab(string _path)
    {
        GameObject prefab;
        if (!prefabMap.TryGetValue(_path, out prefab) || prefab == null)
        {
            prefab = prefabMap[_path] = Resources.Load<GameObject>(_path);
        }
        return prefab;
    }

    /// <summary>
    /// True while the tutorial lays its own roads, one after the road the hero enters.
    /// </summary>
    public bool IsTutorialRoad
    {
        get { return TutorialManager.m_pIns.m_Enable && !TutorialManager.m_pIns.CanGeneralCommonRoad(); }
    }

    public RoadID GetFirstRoadID()
    {
        return IsTutorialRoad ? TutorialManager.m_pIns.GetRoadIDByIndex(0) : RoadID.RoadID_Normal_01;
    }

    /// <summary>
    /// The road after _cur: the tutorial's next, or a random normal road.
    /// </summary>
    public RoadID GetNextRoadID(RoadID _cur)
    {
        if (IsTutorialRoad) return TutorialManager.m_pIns.GetNextRoadID(_cur);
        return normalRoads[Random.Range(0, normalRoads.Count)];
    }
}
