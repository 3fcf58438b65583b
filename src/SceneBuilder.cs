using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays roads ahead of the hero and removes those left behind.
/// </summary>
public class SceneBuilder : MonoBehaviour
{
    public static SceneBuilder m_pIns = null;
    public float AheadLength = 90f;
    public float BehindLength = 20f;

    private readonly List<GameObject> sections = new List<GameObject>();
    private readonly Queue<float> sectionEnds = new Queue<float>();
    private readonly SceneRoadQueue roadQueue = new SceneRoadQueue();
    private RoadID curRoad;
    private float nextZ;

    void Awake()
    {
        m_pIns = this;
    }

    public void CreateFirstRoad()
    {
        nextZ = RoleControl.m_pIns.transform.position.z;
        addRoad(RoadInfoManager.GetSingleton().GetFirstRoadID());
        buildAhead();
    }

    public void ClearAllRoads()
    {
        foreach (var section in sections) Destroy(section);
        sections.Clear();
        sectionEnds.Clear();
    }

    void Update()
    {
        if (sections.Count == 0) return;
        buildAhead();
        float heroZ = RoleControl.m_pIns.transform.position.z;
        while (sectionEnds.Peek() < heroZ - BehindLength)
        {
            sectionEnds.Dequeue();
            Destroy(sections[0]);
            sections.RemoveAt(0);
        }
    }

    private void buildAhead()
    {
        while (nextZ < RoleControl.m_pIns.transform.position.z + AheadLength)
        {
            addRoad(RoadInfoManager.GetSingleton().GetNextRoadID(curRoad));
        }
    }

    private void addRoad(RoadID _road)
    {
        SectionInfo info;
        var section = SectionFactory.CreateSection(_road, nextZ, out info);
        roadQueue.AddRoadNum();
        section.name += "_" + roadQueue.GetRoadNum();
        sections.Add(section);
        nextZ += info.m_length;
        sectionEnds.Enqueue(nextZ);
        curRoad = _road;
    }
}
