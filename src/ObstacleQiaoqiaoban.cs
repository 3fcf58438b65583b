using UnityEngine;

/// <summary>
/// 翘翘板: each end throws up one of its prizes (the BaoZhen children named Left*/Right*), drawn at
/// random each time its animation swings that way.
/// </summary>
public class ObstacleQiaoqiaoban : ObstacleBase
{
    public override void Init()
    {
        RndNextLeftBaozhen();
        RndNextRightBaozhen();
    }

    public void RndNextLeftBaozhen()
    {
        showOne("Left");
    }

    public void RndNextRightBaozhen()
    {
        showOne("Right");
    }

    private void showOne(string _side)
    {
        var prizes = System.Array.FindAll(GetComponentsInChildren<BaoZhen>(true), b => b.name.StartsWith(_side));
        if (prizes.Length == 0) return;
        int pick = Random.Range(0, prizes.Length);
        for (int i = 0; i < prizes.Length; i++) prizes[i].gameObject.SetActive(i == pick);
    }
}
