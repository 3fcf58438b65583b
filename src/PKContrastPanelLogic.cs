/*
 * Compares the player against the PK opponent after a round. The score pair is taken from the
 * current theme, and ties fall back to distance. It then records wins, drives the result models,
 * sounds and fireworks, and offers either a paid replay or a continue. Invoke_Continue moves a
 * winner down the round counter toward the tree view, or sends a loser to the lose-or-give-up
 * panel. Invoke_RestartThisTurn spends the replay cost that InitShow computed.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class PKContrastPanelLogic : BaseWin
{
    public static PKContrastPanelLogic m_pIns = null;

    private bool playerWin = false;
    
    public GameObject AgainBtn;
    public UISprite AgainCostIcon;
    public UILabel AgainCostTxt;
    public ContrastItem PlayerItem;
    public ContrastItem NPCItem;

    public UnityEngine.Animation PKContrastAnim1;

    /// <summary>
    /// Set only when InitShow records a loss. Invoke_RestartThisTurn reads it, and that button is
    /// active only after a loss.
    /// </summary>
    private CurrencyTypeValuePair againCost;

    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Must match the number of entries in EffectPositionMap, since showPKWinEffect looks up keys 1
    /// to effectNumber.
    /// </summary>
    static int effectNumber = 5;
    /// <summary>
    /// Delay shared by the firework coroutines. Each one adds 0.8 s before waiting, which staggers
    /// them.
    /// </summary>
    private float waitTime = 0f;
    /// <summary>
    /// Keyed by theme ID 1 to 5. Each entry returns a (player, opponent) score pair for distance,
    /// coins, fruit, numbers or monster kills.
    /// </summary>
    private IDictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>> map;
    private static IDictionary<int, Vector3> EffectPositionMap = new Dictionary<int, Vector3>() { 
        { 1, new Vector3(0,  248, 0) }, 
        { 2, new Vector3(-146,  189, 0) }, 
        { 3, new Vector3(79,  318, 0) }, 
        { 4, new Vector3(-140,  318, 0) }, 
        { 5, new Vector3(180,  150, 0) }, 
    };

    public void InitShow(PKEND_TYPE _endType)
    {
        // Built once, on the first InitShow, and reused afterward.
        if (null == map)
        {
            map = new Dictionary<int, Func<PKCurNPC, KeyValuePair<int, int>>>()
            {
                { 1, (PKCurNPC _npc) => { return new KeyValuePair<int, int>((int)FinishPanelLogic.m_pIns.TotalDistance, (int)_npc.CurStatisticsInfo.Length); } },
                { 2, (PKCurNPC _npc) => { return new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalCoin, _npc.CurStatisticsInfo.Gold); } },
                { 3, (PKCurNPC _npc) => { return new KeyValuePair<int, int>(StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap), StudyItemTool.GetCollectedFruitNum(_npc.CurCollectionInfo.CollectionMap)); } },
                { 4, (PKCurNPC _npc) => { return new KeyValuePair<int, int>(StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap), StudyItemTool.GetCollectedNumerNum(_npc.CurCollectionInfo.CollectionMap)); } },
                { 5, (PKCurNPC _npc) => { return new KeyValuePair<int, int>(FinishPanelLogic.m_pIns.TotalMonster, _npc.CurStatisticsInfo.MonsterKill); } },
            };
        }

        bool reverseMode = false;

        PKCurNPC tNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];

        var tResult = map[PKRunningLogic.m_pIns.ThemeID].Invoke(tNPC);
        int tPlayerScore = tResult.Key;
        int tNPCScore = tResult.Value;

        // When death decides the PK, the survivor wins regardless of score. The scores are still
        // passed for display.
        if (PKLogic.m_pIns.DeathIsDefeat && (_endType == PKEND_TYPE.PlayerDeath || _endType == PKEND_TYPE.NPCDeath))
        {
            playerWin = (_endType == PKEND_TYPE.NPCDeath);
            PlayerItem.Init(playerWin, tPlayerScore, GameRunningData.m_pIns.CurHeroType, reverseMode, true);
            NPCItem.Init(!playerWin, tNPCScore, (int)PKLogic.m_pIns.NPCType, reverseMode, true);
        }
        else
        {
            // A tie on any theme except distance is settled by distance, and reverseMode tells the
            // items that the shown scores are distances. For example, coins 30 to 30 with
            // distances 500 to 480 gives a win.
            if (tPlayerScore == tNPCScore && PKRunningLogic.m_pIns.ThemeID != 1)
            {
                tResult = map[1].Invoke(tNPC);
                reverseMode = true;

                tPlayerScore = tResult.Key;
                tNPCScore = tResult.Value;
            }

            // Ties go to the player, including a tie on the distance fallback.
            playerWin = tPlayerScore >= tNPCScore;
            PlayerItem.Init(playerWin, tPlayerScore, GameRunningData.m_pIns.CurHeroType, reverseMode, false);
            NPCItem.Init(!playerWin, tNPCScore, (int)PKLogic.m_pIns.NPCType, reverseMode, false);
        }

        if (playerWin)
        {
            PKLogic.m_pIns.PKHistoryInfo.FinishPK(true);
        }

        int tPlayerRoleType = (int)PKLogic.m_pIns.NPCType;
        int tNPCRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].RoleType;

        // Both role types are 1-based and are shifted to 0-based indices for the result panel.
        QinZiResultPanelLogic.m_pIns.ResultPanelShowModel(tNPCRoleType - 1, tPlayerRoleType - 1);

        if (playerWin)
        {
            QinZiResultPanelLogic.m_pIns.PlaySound(true, tNPCRoleType - 1, tNPCRoleType == tPlayerRoleType, false);

            QinZiResultPanelLogic.m_pIns.FailPlayAnim(true, tPlayerRoleType - 1, tNPCRoleType == tPlayerRoleType, true);
        }
        else
        {
            // Unity's integer Range excludes the max, so this picks Failure1 or Failure2.
            int tSoundIdx = UnityEngine.Random.Range(1, 3);
            RoleRunLogic.m_pIns.PlayHeroSound("Failure" + tSoundIdx);

            QinZiResultPanelLogic.m_pIns.PlaySound(false, tPlayerRoleType - 1, tNPCRoleType == tPlayerRoleType, true);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(false, tNPCRoleType - 1, tNPCRoleType == tPlayerRoleType, false);
        }

        showPKWinEffect(playerWin);

        AgainBtn.SetActive(!playerWin);

        if (!playerWin)
        {
            againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);

            var tCostIconName = IconTool.GetIconName(againCost.CurrencyType);
            AgainCostIcon.spriteName = tCostIconName;
            // Candy icons are drawn narrower, 31 wide against 40 for other currencies.
            AgainCostIcon.width = (tCostIconName == "Icon_Candy") ? 31 : 40;
            AgainCostTxt.SetText(againCost.CurrencyValue.ToString());
        }

        PKContrastAnim1.Play();

        // Sends a per-room analytics event for a win while TurnID is 3. Room IDs outside 1 to 3
        // are reported as university.
        if (playerWin && PKRunningLogic.m_pIns.TurnID == 3)
        {
            int tRoomIndex = PKRunningLogic.m_pIns.CurModelID;
            if (tRoomIndex == 1)
            {
                CollectInfoManager.instance.PKEvent("Child_Second");
            }
            else if (tRoomIndex == 2)
            {
                CollectInfoManager.instance.PKEvent("Primary_Second");
            }
            else if (tRoomIndex == 3)
            {
                CollectInfoManager.instance.PKEvent("Senior_Second");
            }
            else
            {
                CollectInfoManager.instance.PKEvent("University_Second");
            }
        }
    }

    public void Invoke_Continue()
    {
        QinZiResultPanelLogic.m_pIns.ResetPoss();

        if (playerWin)
        {
            // Turns count down, and a winner moves to the next lower TurnID. At 0 no round
            // remains, so the tree view is initialized in its final state.
            PKRunningLogic.m_pIns.TurnID--;
            PKLogic.m_pIns.NPCReset(true);
            if (PKRunningLogic.m_pIns.TurnID >= 1)
            {
                RoleControl.m_pIns.PKGameSet();
            }
            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel");
            PKTreeViewPanelLogic.m_pIns.Init(PKRunningLogic.m_pIns.TurnID == 0);

            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            SoundController.m_pIns.PlaySoundByName("Button", false);
        }
        else
        {
            // A loser gets this turn's awards, this turn's random awards and the room's champion
            // awards, which are passed on for the lose panel to show.
            string[] tAwardsThisTurn = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, false);
            string[] tRandomAwards = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, true);
            string[] tAwardsThisModel = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1, true);

            UILogic.m_pIns.RegistPanel(PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel");
            PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(true, tAwardsThisTurn, tRandomAwards, tAwardsThisModel);

            UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
        }
    }

    public void Invoke_RestartThisTurn()
    {
        // With too little currency, nothing is spent or reset. Only the click sound plays.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(againCost))
        {
            MyDebug.LogError("Currency Not Enough To Pay Play Again");
            SoundController.m_pIns.PlaySoundByName("Button", false);
            return;
        }

        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(againCost);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);

        QinZiResultPanelLogic.m_pIns.ResetPoss();
        PKLogic.m_pIns.NPCReset(true);
        PKTreeViewPanelLogic.m_pIns.Init(false);
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        // The character panel is shown, and the tree view is pushed so it is reached afterward.
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
    }

    private void showPKWinEffect(bool _isUp)
    {
        if (_isUp)
        {
            // StartCoroutine runs each coroutine up to its first yield at once, so the five waits
            // become 0.8, 1.6, 2.4, 3.2 and 4.0 s. Resetting waitTime after the fifth start makes
            // the next win begin again at 0.8 s.
            for (int i = 1; i <= effectNumber; i++)
            {
                StartCoroutine(createPKWinEffect(EffectPositionMap.GetValueByKey(i), _isUp));
                if (i == effectNumber)
                {
                    waitTime = 0f;
                }
            }
        }
    }

    private IEnumerator createPKWinEffect(Vector3 _pos, bool _isUp)
    {
        waitTime += 0.8f;
        yield return new WaitForSeconds(waitTime);

        GameObject eff = null;
        eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
        eff.transform.parent = transform;

        if (_isUp)
        {
            // Offsets are relative to the panel's own local position. The down variant shifts
            // every burst 335 units lower.
            eff.transform.localPosition = transform.localPosition + _pos;
        }
        else
        {
            eff.transform.localPosition = transform.localPosition + _pos + new Vector3(0f, -335, 0);
        }
        SoundController.m_pIns.PlaySoundByName("FireWork", false);
        // Each burst is removed 1.5 s after it is spawned.
        Destroy(eff, 1.5f);
    }

    private IEnumerator EffectWait()
    {
        yield return new WaitForSeconds(0.8f);
    }
}
