/*
 * Keeps a road count that starts at zero and only increments.
 */
using UnityEngine;

public class SceneRoadQueue {
	int m_RoadNum;

	public SceneRoadQueue()
	{

	}
	
	public void AddRoadNum()
	{
		m_RoadNum++;
	}
	
	public int GetRoadNum()
	{
		return m_RoadNum;
	}
}
