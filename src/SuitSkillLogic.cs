/*
 * Keeps per-run suit skills: one revive, and a 1 HP heal per stretch of distance, both read from
 * the current hero's suit 2 config; Reset must run at run start.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public class SuitSkillLogic : MonoBehaviour
{
    #region 默认数据及单类
    public static SuitSkillLogic m_pIns = null;
    void Awake()
    {
        m_pIns = this;
    }
    #endregion


    /// <summary>
    /// /*死亡复活效果，现在只有小美贤用了这个复活机制*/
    /// </summary>
    private int reviveCounts = 1;
    public bool UseSuitReviveSkill()
    {
        if (reviveCounts > 0)
        {
            //播放角色复活完成后的动作
            MainPanelLogic.m_pIns.PlayReviveAnim();
            CameraController.m_pIns.CharacterPanelRoleResetCamera();
            // The revive amount is the config value as a fraction, so 30 gives 0.3.
            GameUIController.m_pIns.Revive((Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[GameRunningData.m_pIns.CurHeroType + "_2"].ConfigValue) * 0.01f);
            reviveCounts--;

            return true;
        }
        return false;
    }

    /// <summary>
    /// /走一定量的距离回血技能，当前只有美贤使用，
    /// </summary>
    /// <param name="_length"></param>
    private int lastHeal = 0;
    private int mi = 1;
    public void UseSuitHealHPSkill(int _length)
    {
        // A heal fires when the count of completed mi-length steps rises. With mi 50, length 120
        // gives 2 and heals once if lastHeal was 1, even when several steps passed at once.
        int lightHeal = _length / mi;
        if (lastHeal < lightHeal)
        {
            lastHeal = lightHeal;
            RoleRunLogic.m_pIns.HealHP(1);
        }
    }



    /// <summary>
    /// /*游戏开始后，不要触发其他技能，执行一次本类*/
    /// </summary>
    public void Reset()
    {
        reviveCounts = 1;
        lastHeal = 0;
        // mi is only reassigned when the buff is present; otherwise it keeps its prior value.
        if (GameRunningData.m_pIns.HasHealHPBuff())
        {
            mi = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[GameRunningData.m_pIns.CurHeroType + "_2"].ConfigValue;
        }
    }
}
