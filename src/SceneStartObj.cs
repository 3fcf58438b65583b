/*
 * Shows or hides the start gate. Showing it also lays a fresh line of coins. Update hides the gate
 * once the hero's z passes HideDistance; the coins stay until DestoryStartCoins.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The start of a run: the start gate and a line of coins before it, hidden once the hero is past.
/// </summary>
public class SceneStartObj : MonoBehaviour
{
    public static SceneStartObj m_pIns = null;
    public GameObject StartObj;
    public int StartCoinNum = 10;
    public float HideDistance = 30f;

    private readonly List<GameObject> startCoins = new List<GameObject>();

    void Awake()
    {
        m_pIns = this;
    }

    public void SetActive(bool _active)
    {
        StartObj.SetActive(_active);
        if (!_active) return;
        // Removes the coins of an earlier activation, so showing again does not double them.
        DestoryStartCoins();
        var coin = RoadInfoManager.GetSingleton().GetPrefab("Run/Coin");
        for (int i = 0; i < StartCoinNum; i++)
        {
            var obj = Instantiate(coin);
            obj.layer = Common.COIN_LAYER;
            // Coins sit 2 apart from z 5; with the default 10 they reach z 23.
            obj.transform.position = new Vector3(0, 0, 5 + 2 * i);
            startCoins.Add(obj);
        }
    }

    public void DestoryStartCoins()
    {
        foreach (var coin in startCoins) Destroy(coin);
        startCoins.Clear();
    }

    void Update()
    {
        if (StartObj.activeSelf && RoleControl.m_pIns.transform.position.z > HideDistance)
        {
            StartObj.SetActive(false);
        }
    }
}
