/*
 * Picks a random next scene number from a fixed pool of 1, 2 and 4, leaving out the current one,
 * and folds two road shape types into one value. The component registers itself as the static
 * instance in Awake, and the pool is rebuilt after each pick.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public enum ScenesType
{
    Normal = 0,
    SimpleMazeTree = 2,
    SpiralScene = 1,
    BounteousTreeScene = 3,
    PoolScene = 4,
}
public class SceneTools : MonoBehaviour {


    public ScenesType CurSceneType = ScenesType.Normal;
    private List<int> SceneLst;
    public static SceneTools m_pIns = null;
    
    
    void Awake()
    {
        m_pIns = this;
    }
    
    private int initValue = -1;
    
    public SceneTools()
    {
        SceneLst= new List<int>();
        SceneLst.Add(1);
        SceneLst.Add(2);
        SceneLst.Add(4);
    }


    /// <summary>
    /// Example: passing 2 removes it and leaves [1, 4], so the result is 1 or 4. A value not in the
    /// pool leaves all three as choices.
    /// </summary>
    public int RandNextSceneList(int _curRoadShapeType)
    {
        for (int i = 0;i<SceneLst.Count;i++)
        {
            if(SceneLst[i] == _curRoadShapeType)
            {
                SceneLst.RemoveAt(i);
            }
        }

        initValue = SceneLst[UnityEngine.Random.Range(0, SceneLst.Count)];
        Reset();
        return initValue;
    }
    void Reset()
    {
        SceneLst = new List<int>();
        SceneLst.Add(1);
        SceneLst.Add(2);
        SceneLst.Add(4);
    }


    public RoadShapeType NextTransType(RoadShapeType _curSType,RoadShapeType _nextType)
    {
        // Builds a two-digit code: current 1 and next 4 give 14, which is cast back to
        // RoadShapeType.
        return (RoadShapeType)((int)_curSType * 10 + (int)_nextType);
    }



}
