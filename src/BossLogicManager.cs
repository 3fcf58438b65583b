/*
 * Runs one BossLogic at a time, feeding it the run length each frame. Once that boss is beaten, it
 * starts the next one BossSpace metres beyond the length reached. Init must run first, since
 * Update does nothing while CurBossLogic is null.
 */
using UnityEngine;

/// <summary>
/// The run's bosses: one comes every BossSpace metres, the next after the last is beaten.
/// </summary>
public class BossLogicManager : MonoBehaviour
{
    public static BossLogicManager m_pIns = null;
    public float BossSpace = 300f;
    public BossLogic CurBossLogic { get; private set; }
    private int bossNum;

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        // Leaving the old boss first removes its object and HP bar before the count restarts.
        if (CurBossLogic != null) CurBossLogic.Leave();
        bossNum = 0;
        CurBossLogic = new BossLogic(BossSpace);
        BossViewLogic.m_pIns.ShowBossIcon(bossNum);
    }

    void Update()
    {
        if (CurBossLogic == null || GameUIController.m_pIns.m_PauseGame || DeathControl.m_pIns.IsDead) return;
        float length = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        CurBossLogic.Update(length);
        if (CurBossLogic.IsBeaten)
        {
            bossNum++;
            // Spacing counts from where the boss fell: beaten at 350 with BossSpace 300, the next
            // boss appears at 650.
            CurBossLogic = new BossLogic(length + BossSpace);
            BossViewLogic.m_pIns.ShowBossIcon(bossNum);
        }
    }
}
