/*
 * Keeps a chain of road sections along z and moves it with the hero. The lists sections,
 * sectionRoads and sectionEnds run in step by index, and nextZ is where the next section will
 * begin. CreateFirstRoad must run first, because Update does nothing while the chain is empty.
 * After that, each frame drops sections far behind and adds new ones ahead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays roads ahead of the hero and removes those left behind. The tutorial's roads come one at a
/// time: the next is laid when the hero enters the last one.
/// </summary>
public class SceneBuilder : MonoBehaviour
{
    public static SceneBuilder m_pIns = null;
    public float AheadLength = 90f;
    public float BehindLength = 20f;

    private readonly List<GameObject> sections = new List<GameObject>();
    private readonly List<RoadID> sectionRoads = new List<RoadID>();
    private readonly List<float> sectionEnds = new List<float>();
    private readonly SceneRoadQueue roadQueue = new SceneRoadQueue();
    private float nextZ;

    void Awake()
    {
        m_pIns = this;
    }

    public void CreateFirstRoad()
    {
        // The first section starts at the hero, so nextZ begins at its z.
        nextZ = RoleControl.m_pIns.transform.position.z;
        addRoad(RoadInfoManager.GetSingleton().GetFirstRoadID());
        if (!RoadInfoManager.GetSingleton().IsTutorialRoad) buildAhead();
    }

    public void ClearAllRoads()
    {
        foreach (var section in sections) Destroy(section);
        sections.Clear();
        sectionRoads.Clear();
        sectionEnds.Clear();
    }

    void Update()
    {
        if (sections.Count == 0) return;
        float heroZ = RoleControl.m_pIns.transform.position.z;
        // Always keeps one section, since the next road ID comes from the last one. Example: ends
        // [30,60,90], hero at 65, BehindLength 20: 30 < 45 goes.
        while (sections.Count > 1 && sectionEnds[0] < heroZ - BehindLength)
        {
            Destroy(sections[0]);
            sections.RemoveAt(0);
            sectionRoads.RemoveAt(0);
            sectionEnds.RemoveAt(0);
        }
        // The hero is in the last section once it is past the end of the one before. With ends
        // [60,90] and the hero at 65, this holds.
        bool inLastRoad = sections.Count == 1 || sectionEnds[sections.Count - 2] <= heroZ;
        if (RoadInfoManager.GetSingleton().IsTutorialRoad)
        {
            if (inLastRoad) addRoad(RoadInfoManager.GetSingleton().GetNextRoadID(sectionRoads[sections.Count - 1]));
        }
        else buildAhead();
    }

    private void buildAhead()
    {
        // Example: nextZ 90, hero at 10, AheadLength 90: roads are added until nextZ reaches at
        // least 100.
        while (nextZ < RoleControl.m_pIns.transform.position.z + AheadLength)
        {
            addRoad(RoadInfoManager.GetSingleton().GetNextRoadID(sectionRoads[sections.Count - 1]));
        }
    }

    private void addRoad(RoadID _road)
    {
        SectionInfo info;
        var section = SectionFactory.CreateSection(_road, nextZ, out info);
        roadQueue.AddRoadNum();
        section.name += "_" + roadQueue.GetRoadNum();
        sections.Add(section);
        sectionRoads.Add(_road);
        nextZ += info.m_length;
        sectionEnds.Add(nextZ);
    }
}
