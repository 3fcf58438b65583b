/*
 * Drives the rank screen: it builds one row per configured rank plus one for the player and shows
 * the best role's 3D model. When the player's stored LastRank differs from BestRank, it animates
 * the player's row climbing to the new place. The rise is staged: rows are reparented to two
 * animation roots and reordered at once. Timed Invoke calls then relabel the rows and play a
 * highlight after one second, and show the award popup after three seconds. Entry changes the
 * model's scale and position and the previewed role type, and ResetModelAbout restores them, which
 * both exit buttons call first.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankPanelLogic : BaseWin  {

    private static RankPanelLogic _pIns = null;
    /// <summary>
    /// Awake assigns the instance; when none is set yet, the getter first asks UILogic to register
    /// the panel, then returns whatever _pIns holds.
    /// </summary>
    public static RankPanelLogic m_pIns{
        get{
            if(_pIns == null){
                UILogic.m_pIns.RegistPanel(PANEL_NAME.RANK_PANEL, "RankPanel");
            }

            return _pIns;
        }
        private set {
            _pIns = value;
        }
    }
    [HideInInspector]
    public UILabel NextButtonTxt = null;
    [HideInInspector]
    public GameObject ReturnBtn = null;
    public RankItemInfo RankItem;
    public GameObject ItemRoot;
    private List<RankItemInfo> _itemList;
    public UISprite ScorePic;
    public UILabel ScoreTxt;
    public GameObject StartAgainBtn;
    public GameObject AnimRoot1;
    public GameObject AnimRoot2;
    public Animation RankAnim;
    public GameObject BoostAnimObj;
    void Awake()
    {
        m_pIns = this;
        
        // When the panel's slide tween finishes, PopPackageLogic refreshes the UI under the rows'
        // root.
        EventDelegate.Add(GetComponent<TweenPosition>().onFinished, () =>
        {
            PopPackageLogic.m_pIns.CallBack_RefreshUI(ItemRoot);
        });



        // The restart label and return button belong to FinishPanelLogic and are only retargeted
        // here, so FinishPanelLogic must exist before this Awake runs.
        NextButtonTxt = FinishPanelLogic.m_pIns.GetRestartGameTxt();

        ReturnBtn = FinishPanelLogic.m_pIns.GetReturnBtn().gameObject;

        gameObject.SetActive(false);
    }

    public static List<RankItemInfo> RankItem_LS = new List<RankItemInfo>();
    /// <summary>
    /// Rows are created on first access, so any use of itemList can instantiate the whole table.
    /// </summary>
    private List<RankItemInfo> itemList
    {
        get {
            if(_itemList == null)
                initItemList();
                
            return _itemList;
        }
        set {
            _itemList = value;
        }
    }
    /// <summary>
    /// Builds Count+1 rows, one per configured rank plus the player. Rows after the player read
    /// config i-1. With 5 configs and LastRank 3, rows 0-1 use config 0-1, row 2 is the player, and
    /// rows 3-5 use config 2-4. LastRank must be 1..Count+1, or the last row reads config[Count].
    /// </summary>
    private void initItemList()
    {
        _itemList = new List<RankItemInfo>();
        int roleCount = 0;
        for(int i = 0; i< RankInfo.RankConfigLst.Count + 1; i++)
        {
            RankItemInfo item = null;

            item = Instantiate(RankItem,Vector3.zero,Quaternion.identity);

            if (RankLogic.m_pIns.LastRank - 1 == i)
            {
                item.InitItemDec("Icon_Num"+(i+1),"Head_Son","你",GameRunningData.m_pIns.SingleStatisticsInfo.Score,true);
                roleCount = 1;
            }
            else
            {
                item.InitItemDec("Icon_Num"+(i+1),RankInfo.RankConfigLst[i-roleCount].IconName,RankInfo.RankConfigLst[i-roleCount].Name,RankInfo.RankConfigLst[i-roleCount].Score,false);
            }


            item.ResizeRankIcon(i);

            item.transform.parent = ItemRoot.transform;

            // Rows stack downward 60 units apart from y=40: row 0 at 40, row 1 at -20, row 2 at
            // -80.
            item.transform.localPosition = new Vector3(0,40 - 60*i,0);
            item.transform.localScale = Vector3.one;
            _itemList.Add(item);
        }
    }

    private void showRankPanel()
    {
        if(RankItem_LS.Count ==0)
            return;
        List<RankInfo.EveryRankingInfo> rankConfigLst = RankInfo.RankConfigLst;
        for(int i = 0; i< rankConfigLst.Count+1; i++)
        {
            RankItemInfo item = NGUITools.AddChild(ItemRoot,RankItem.gameObject).GetComponent<RankItemInfo>();
            if(i == RankLogic.m_pIns.LastRank-1)
            {
                item.InitItemDec("Icon_Num"+(i+1),"Head_Son","你",GameRunningData.m_pIns.SingleStatisticsInfo.Score,true);
            }
            else
                item.InitItemDec("Icon_Num"+(i+1),rankConfigLst[i-1].IconName,RankInfo.RankConfigLst[i-1].Name,rankConfigLst[i-1].Score,false);

            item.ResizeRankIcon(i);
            
            item.transform.localPosition = new Vector3(0,40 - 60*i,0);
            RankItem_LS.Add(item);
        }
    }
    /// <summary>
    /// Turns the shared finish-panel button into a continue action and hides the return button.
    /// </summary>
    public void RankRiseChange()
    {
        NextButtonTxt.SetText("继续");
        ReturnBtn.SetActive(false);
    }

    /// <summary>
    /// Clears the forced-view flag and restores the shared button to its restart state.
    /// </summary>
    public void EnterRankReset()
    {
        RankLogic.m_pIns.ForceSeeRank = false;
        NextButtonTxt.SetText("重新开始");
        ReturnBtn.SetActive(true);
    }


    public void UpdatePlayerScore()
    {
        // The player's row sits at LastRank-1; EnterRankPanel calls this before any reordering.
        itemList[RankLogic.m_pIns.LastRank-1].SetScore(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
    }

    public void EnterRankPanel(bool _charaEnter)
    {
        if (RankLogic.m_pIns.ForceSeeRank)
            EnterRankReset();

        // Entering from the character screen shows the best score and hides restart; otherwise the
        // current run's score is shown with restart available.
        if (_charaEnter)
        {
            ScorePic.spriteName = "Text_High";
            ScoreTxt.SetText(GameRunningData.m_pIns.SingleStatisticsInfo.Score);
            StartAgainBtn.SetActive(false);
        }
        else
        {
            ScorePic.spriteName = "Text_Results";
            ScoreTxt.SetText(RoleRunLogic.m_pIns.CurStatisticsInfo.Score);
            StartAgainBtn.SetActive(true);
        }

        showMode();
        string roleIcon = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        itemList[RankLogic.m_pIns.LastRank-1].UpdateIcon(roleIcon);
        UpdatePlayerScore();

        // A rank rise runs the animation, reorders rows, grants the rise award and schedules the
        // timed steps.
        if (RankLogic.m_pIns.LastRank != RankLogic.m_pIns.BestRank)
        {
            changeRankAnim();
            awardShow();
            RankItemInfo hereRankInfo = new RankItemInfo();
            // Bubbles the player's row up one slot per pass: LastRank 5 and BestRank 2 swap
            // indices (4,3), (3,2) and (2,1), leaving the player at index 1.
            for (int i = RankLogic.m_pIns.LastRank - 1; i > RankLogic.m_pIns.BestRank - 1; i--)
            {
                hereRankInfo = itemList[i];
                itemList[i] = itemList[i - 1];
                itemList[i - 1] = hereRankInfo;
            }

            // RefreshItems relabels every row for the new order, keyed to BestRank.
            RefreshItems();
            RankLogic.m_pIns.AcceptRankRiseAward();
            // Moving LastRank to BestRank makes a later entry without a new rise skip this block.
            RankLogic.m_pIns.LastRank = RankLogic.m_pIns.BestRank;
            // The highlight and the icon renumbering both run after one second; the award popup
            // follows at three seconds.
            Invoke("rankAnim2", 1f);
            Invoke("updateRankIcon", 1f);
            Invoke("showRankRiseAward", 3f);
        }
    }

    private void showMode()
    {
        CameraController.m_pIns.MainPanelRoleResetCamera();
        CameraController.m_pIns.CharacterPanelRoleSetCamera();
        for (int i = 0; i < roleModelLst.Count; i++)
        {
            roleModelLst[i].SetActive(false);
        }
        // BestRole is 1-based, so role 1 maps to model index 0.
        curShowRoleNum = RankLogic.m_pIns.BestRole-1;
        // The previewed role type and the model's scale are saved here so ResetModelAbout can
        // restore them.
        roleOri = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = RankLogic.m_pIns.BestRole;
        roleModelLst[curShowRoleNum ].SetActive(true);
        formerModelOri = roleModelLst[curShowRoleNum ].transform.localScale;
        // Models at indices 1, 2, 5 and 6 are shown at 1.7 scale; all others use 2.1.
        if (curShowRoleNum == 1|| curShowRoleNum == 2 || curShowRoleNum == 5 || curShowRoleNum == 6)
            roleModelLst[curShowRoleNum ].transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);
        else
            roleModelLst[curShowRoleNum ].transform.localScale = new Vector3(2.1f, 2.1f, 2.1f);
        roleModelLst[curShowRoleNum ].transform.localPosition = new Vector3(1f, 3.1f, 0f);

        // The hero's wing is hidden unless that role is at its maximum level.
        if (!GameRunningData.m_pIns.RoleLevelMax(curShowRoleNum + 1))
        {
            CharacterManager.m_pIns.HideThisHeroWing(curShowRoleNum + 1);
        }
    }

    private Vector3 formerModelOri = new Vector3(0, 0, 0);
    /// <summary>
    /// Must follow showMode, which sets curShowRoleNum, formerModelOri and roleOri; it also puts
    /// both animation roots back at the origin.
    /// </summary>
    public void ResetModelAbout()
    {
        AnimRoot1.transform.localPosition = Vector3.zero;
        AnimRoot2.transform.localPosition = Vector3.zero;
        roleModelLst[curShowRoleNum].transform.localScale = formerModelOri;
        CharacterPanelLogic.m_pIns.PreSeeRoleType = roleOri;
    }

    
    private List<GameObject> _roleModelLst;
    private List<GameObject> roleModelLst
    {
        get
        {
            // HeroModelLst is copied once, on first access.
            if(_roleModelLst == null)
            {
                _roleModelLst = new List<GameObject>();
                _roleModelLst.AddRange( RoleModel.m_pIns.HeroModelLst);
            }
            return _roleModelLst;
        }
    }

    private int roleOri;
    private int curShowRoleNum;
    private RankAwardTip _rankAwardTipObj;
    private RankAwardTip rankAwardTipObj{
        get{
            if(null == _rankAwardTipObj)
            {
                // The award tip is registered with PopPackageLogic on first use.
                _rankAwardTipObj = PopPackageLogic.m_pIns.RegistTip<RankAwardTip>("RankAwardTip");
            }

            return _rankAwardTipObj;
        }
    }
    private void showRankRiseAward()
    {
        // Skips the award if the player left the rank panel during the three-second delay.
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.RANK_PANEL)
            return;
        SoundController.m_pIns.PlaySoundByName("LevelUp");
        for(int i = RankLogic.m_pIns.LastRank ; i > RankLogic.m_pIns.BestRank; i--)
        {
            // For rank i the award comes from config entry i-2; LastRank 5 and BestRank 2 would
            // pay entries 3, 2 and 1.
            RankAward award = RankInfo.RankConfigLst[i - 2].Award;
            GameRunningData.m_pIns.UpdateGold(award.Coin);
            GameRunningData.m_pIns.UpdateGem(award.Gem);
            GameRunningData.m_pIns.CollectionManager.GetItem((StudyItemType)award.ChipObj.CType,award.ChipObj.CCount);
        }

        // The popup names the rank using config entry BestRank-1.
        rankAwardTipObj.ShowRankUpAward(RankLogic.m_pIns.BestRank,RankInfo.RankConfigLst[RankLogic.m_pIns.BestRank-1].Name);
    }

    public void Invoke_RankAwardOK()
    {
        SoundController.m_pIns.PlaySoundByName("GetProp");
    }

    #region 排行变化动画
    private void changeRankAnim()
    {
        int upRank = 0;
        // The player's row goes under AnimRoot2 and each row it passes goes under AnimRoot1, so
        // the clip can move the two groups in opposite directions.
        itemList[RankLogic.m_pIns.LastRank-1].transform.parent = AnimRoot2.transform;
        for (int i = RankLogic.m_pIns.LastRank-1; i > RankLogic.m_pIns.BestRank-1; i--)
        {
            
            itemList[i - 1].transform.parent = AnimRoot1.transform;

            upRank += 1;
        }
        SoundController.m_pIns.PlaySoundByName("Add");
        // The clip name carries the number of places gained, e.g. a rise from 5 to 2 plays
        // "RankAnim3", so a clip must exist for each possible count.
        RankAnim.Play("RankAnim"+upRank);
    }

    private void rankAnim2()
    {
        #region 提高排名处提高动画动画
        string roleIcon = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
        RankItemInfo oneItem = BoostAnimObj.GetComponent<RankItemInfo>();
        oneItem.InitItemDec("Icon_Num" + RankLogic.m_pIns.BestRank,roleIcon,"你",GameRunningData.m_pIns.SingleStatisticsInfo.Score,false);
        // The highlight is placed over the row now at the player's new rank.
        BoostAnimObj.transform.localPosition = itemList[RankLogic.m_pIns.BestRank - 1].transform.localPosition;
        BoostAnimObj.SetActive(true);
        BoostAnimObj.GetComponent<Animation>().Play();
        #endregion
    }
    #endregion

    private void updateRankIcon()
    {
        // After the animation, every row returns to ItemRoot and gets the rank icon for its new
        // position.
        for (int i = 0; i < RankInfo.RankConfigLst.Count+1; i++)
        {
            itemList[i].UpdateRankIcon("Icon_Num"+(i+1),i);
            itemList[i].transform.parent = ItemRoot.transform;
        }
    }
    private void awardShow()
    {
        rankAwardTipObj.AwardShow(RankLogic.m_pIns.LastRank, RankLogic.m_pIns.BestRank);
    }

    public void Invoke_Return()
    {
        ResetModelAbout();

        UILogic.m_pIns.BringLastPanelIn();
    }

    public void Invoke_RestartBtn()
    {
        ResetModelAbout();
        FinishPanelLogic.m_pIns.Invoke_RestartGame();
    }

    /// <summary>
    /// Same mapping as initItemList, but the player sits at BestRank-1 with the best role's icon,
    /// and later rows read config i-1.
    /// </summary>
    private void RefreshItems()
    {
        int roleCount = 0;
        List<RankInfo.EveryRankingInfo> rankConfigLst = RankInfo.RankConfigLst;
        for (int i = 0; i < itemList.Count; i++)
        {
            if (i == RankLogic.m_pIns.BestRank-1)
            {
                string roleIcon = IconTool.GetRoleIconName(RankLogic.m_pIns.BestRole);
                itemList[i].InitItemDec("Icon_Num"+(i+1),roleIcon, "你", GameRunningData.m_pIns.SingleStatisticsInfo.Score, true);
                roleCount = 1;
            }
            else
            {
                itemList[i].InitItemDec("Icon_Num"+(i+1) ,rankConfigLst[i - roleCount].IconName,rankConfigLst[i - roleCount].Name, rankConfigLst[i - roleCount].Score , false);
            }
        }
    }
}
