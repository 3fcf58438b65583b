using UnityEngine;

/// <summary>
/// The PK round's bar over the run: the player's and the rival's heads move along it with their
/// distances; a revive mark shows over the player's head for a while after a revive.
/// </summary>
public class PKProgressbar : MonoBehaviour
{
    public static PKProgressbar m_pIns;

    public UISprite PlayerHead;
    public UISprite NPCHead;
    public GameObject ReviveMark;
    public float BarLength = 400f;
    public float ReviveMarkTime = 1f;

    void Awake()
    {
        m_pIns = this;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the bar with both heads at the start.
    /// </summary>
    public void PKInit()
    {
        gameObject.SetActive(true);
        PlayerHead.spriteName = IconTool.GetRoleIconName(GameRunningData.m_pIns.CurHeroType);
        NPCHead.spriteName = IconTool.GetRoleIconName(PKLogic.m_pIns.NPCType);
        UpdateRoleState(PKStatus.Run);
    }

    /// <summary>
    /// Runs outside PK have no bar.
    /// </summary>
    public void NonePKInit()
    {
        gameObject.SetActive(false);
    }

    public void UpdateRoleState(PKStatus _status)
    {
        CancelInvoke("endRevive");
        ReviveMark.SetActive(_status == PKStatus.Revive);
        if (_status == PKStatus.Revive)
        {
            Invoke("endRevive", ReviveMarkTime);
        }
    }

    void endRevive()
    {
        UpdateRoleState(PKStatus.Run);
    }

    void Update()
    {
        place(PlayerHead, RoleRunLogic.m_pIns.CurStatisticsInfo.Length);
        place(NPCHead, PKControl.m_pIns.Length);
    }

    private void place(UISprite _head, float _length)
    {
        _head.transform.localPosition = new Vector3(BarLength * Mathf.Clamp01(_length / PKRunningLogic.m_pIns.RoadDistance), 0f, 0f);
    }
}
