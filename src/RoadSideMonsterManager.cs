using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The monsters walking beside the road (road items tagged RoadSideMonster): they walk and play
/// their animation unless the game is paused.
/// </summary>
public class RoadSideMonsterManager : MonoBehaviour
{
    public static RoadSideMonsterManager m_pIns = null;
    public float WalkSpeed = 2f;
    public bool IsPause { get; private set; }
    private readonly List<GameObject> monsters = new List<GameObject>();

    void Awake()
    {
        m_pIns = this;
    }

    public void AddMonster(GameObject _monster)
    {
        monsters.Add(_monster);
        _monster.GetComponent<Animation>().enabled = !IsPause;
    }

    public void Pause(bool _pause)
    {
        IsPause = _pause;
        monsters.RemoveAll(m => m == null);
        foreach (var monster in monsters) monster.GetComponent<Animation>().enabled = !_pause;
    }

    public void Reset()
    {
        monsters.RemoveAll(m => m == null);
    }

    void Update()
    {
        if (IsPause) return;
        foreach (var monster in monsters)
            if (monster != null) monster.transform.position += Vector3.back * WalkSpeed * Time.deltaTime;
    }
}
