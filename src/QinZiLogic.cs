/*
 * Runs the two-round parent-child mode. StartQinZiGame resets the counters and draws one shared
 * goal and a play order. QinZiGameStart advances the round and captures the current player's role
 * and suit, and qzCount scores goal items as the player touches them. RecordGrades stores each
 * round's score and distance in the QinZiInfo of that round's player, and after round two
 * GetFinallyResult compares the two. IsChild links these steps by working out the current player
 * from the round number and the order flag.
 */
using UnityEngine;

public class QinZiLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so other scripts can reach this component through it only after it has
    /// awoken.
    /// </summary>
    public static QinZiLogic m_pIns = null;
    /// <summary>
    /// 是否进入亲子模式
    /// </summary>
    public bool IsInQinZiMode;
    /// <summary>
    /// These are struct fields, so assignments like ChildInfo.RoleType change them in place, while
    /// passing them to the panel hands over a copy taken at that moment.
    /// </summary>
    public QinZiInfo ParentInfo = new QinZiInfo();
    public QinZiInfo ChildInfo = new QinZiInfo();

    /// <summary>
    /// Holds only the count of goal items in the run in progress; QinZiGameStart resets it and
    /// RecordGrades copies it into the player's info.
    /// </summary>
    public Int CurrentGameResult;//当前游戏分数
    /// <summary>
    /// 0 after StartQinZiGame, 1 during the first run, 2 during the second; IsChild and
    /// QinZiHaveFinishTwoGame read only this to know the round.
    /// </summary>
    public int CurrentGameNum;//进行到第几场游戏
    public bool ChildWin;//孩子赢了

    /// <summary>
    /// 亲子模式游戏中记录的信息结构体
    /// </summary>
    public struct QinZiInfo
    {
        /// <summary>
        /// randomFormer sets the same value in both infos; true means the child plays the first
        /// round, not that this entry belongs to the child.
        /// </summary>
        public bool IsChild;//在游戏中是否是孩子
        public int RoleType;// 使用角色类型
        public Int Result;// 得分
        public Int Distance;//距离
        /// <summary>
        /// Both infos always get the same goal, and qzCount reads only ChildInfo's.
        /// </summary>
        public QinZiGameTarget CurGoal;//当前游戏目标
        public int SuitIndex;

        /// <summary>
        /// 换外装
        /// </summary>
        public void ChangeSuit(int _suit)
        {
            // Applies the given suit to RoleType without storing it in SuitIndex.
            CharacterManager.m_pIns.ChangeThisSuit(RoleType, _suit);
        }
        /// <summary>
        /// 换外装
        /// </summary>
        public void ChangeSuit()
        {
            CharacterManager.m_pIns.ChangeThisSuit(RoleType, SuitIndex);
        }
    }
    void Awake()
    {
        m_pIns = this;
    }
    void Start()
    {
        //记录当前游戏结果
        CurrentGameResult = 0;
    }

    /// <summary>
    /// Sets the round to 0 so the next QinZiGameStart makes it 1; the goal and order are drawn
    /// before the panel is handed ChildInfo.
    /// </summary>
    public void StartQinZiGame()
    {
        QinZiPanelLogic.m_pIns.hide = false;
        CurrentGameNum = 0;
        FinishPanelLogic.m_pIns.totalFruit = 0;
        FinishPanelLogic.m_pIns.totalNumber = 0;
        QinZiPanelLogic.m_pIns.ResetMainPanelShow();
        randomGameTarget();
        randomFormer();
        QinZiPanelLogic.m_pIns.ShowFirstGame( ChildInfo);
        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo,true);
    }
    public void QinZiGameStart()
    {
        // Outside the mode, the round counter and result are left untouched.
        if (IsInQinZiMode)
        {
            CurrentGameNum += 1;
            CurrentGameResult = 0;
            // IsChild runs after the increment, so round 1 records the first player and round 2
            // the second.
            if (IsChild())
            {
                ChildInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
                ChildInfo.SuitIndex = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(ChildInfo.RoleType);
            }
            else
            {
                ParentInfo.RoleType = GameRunningData.m_pIns.CurHeroType;
                ParentInfo.SuitIndex = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(ParentInfo.RoleType);
            }
        }
    }
    /// <summary>
    /// Clears the totals again so the second player's count starts at zero; both infos should
    /// already hold round one's results from RecordGrades.
    /// </summary>
    public void StartSecondGame()
    {
        FinishPanelLogic.m_pIns.totalFruit = 0;
        FinishPanelLogic.m_pIns.totalNumber = 0;
        QinZiPanelLogic.m_pIns.StartSecondQinZiGame();
        QinZiPanelLogic.m_pIns.UpdateGoalShow(ChildInfo,false);
        QinZiPanelLogic.m_pIns.ChangeQinZiStateShow(QinZiState.GOAL);
        QinZiPanelLogic.m_pIns.ShowSecondGame(ParentInfo,ChildInfo);
    }
    void randomGameTarget()
    {
        // Random.Range with ints excludes the upper bound, so the target is 1 or 2.
        QinZiGameTarget target = (QinZiGameTarget)(Random.Range(0, 2) + 1);
        ChildInfo.CurGoal = target;
        ParentInfo.CurGoal = target;
    }

    void randomFormer()
    {
        // One coin flip sets the order in both infos; 0 makes the child play round one.
        if (Random.Range(0, 2) == 0)
        {
            ChildInfo.IsChild = true;
            ParentInfo.IsChild = true;
        }
        else
        {
            ChildInfo.IsChild = false;
            ParentInfo.IsChild = false;
        }
    }
    /// <summary>
    /// 判断当前使用穿的是否是孩子
    /// </summary>
    public bool IsChild()
    {
        // Flag true gives child in round 1 and parent in round 2; flag false gives parent in round
        // 1 and child in round 2; round 0 or any other value returns false.
        if (ChildInfo.IsChild == true
        && CurrentGameNum == 1
        || ChildInfo.IsChild == false
        && CurrentGameNum == 2)
            return true;
        else
            return false;
    }
    /// <summary>
    /// 记录当前游戏的成绩
    /// </summary>
    public void RecordGrades()
    {
        // Must run before the next QinZiGameStart increments the round, or the score lands in the
        // other player's info.
        if (IsChild())
        {
            ChildInfo.Result = CurrentGameResult;
            ChildInfo.Distance = FinishPanelLogic.m_pIns.TotalDistance;
        }
        else
        {
            ParentInfo.Result = CurrentGameResult;
            ParentInfo.Distance = FinishPanelLogic.m_pIns.TotalDistance;
        }
    }
    public bool QinZiHaveFinishTwoGame()
    {
        // True only after the second QinZiGameStart; round 0 or 1 gives false.
        if (CurrentGameNum == 2)
            return true;
        else
            return false;
    }
    public void GetFinallyResult()
    {
        // A tie on score falls back to distance: the child wins when its distance is less than or
        // equal to the parent's, so a tie on both goes to the child.
        if (ChildInfo.Result == ParentInfo.Result)//deaw
        {
            ChildWin = ChildInfo.Distance <= ParentInfo.Distance ? true : false;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin,ChildInfo,ParentInfo);
            QinZiPanelLogic.m_pIns.ShowTimeShort(true);
        }
        else
        {
            // Otherwise the higher score wins; child 7 against parent 5 sets ChildWin true.
            ChildWin = ChildInfo.Result > ParentInfo.Result ? true : false;
            QinZiPanelLogic.m_pIns.ShowResult(ChildWin, ChildInfo, ParentInfo);
        }
    }
    /// <summary>
    /// 后玩者分数超过先玩者时放奖杯
    /// </summary>
    public void WhetherExceed(int _latterNum)
    {
        // The second player is compared with whoever played first: the child's result when the
        // child went first, otherwise the parent's.
        if (ChildInfo.IsChild == true)
        {
            if (_latterNum > ChildInfo.Result)
            {
                // Runs on every counted item while the count stays above the first score, not only
                // when it first passes it.
                QinZiPanelLogic.m_pIns.LatterExceedFormer();
            }
        }
        else if (_latterNum > ParentInfo.Result)
        {
            QinZiPanelLogic.m_pIns.LatterExceedFormer();
        }
    }
    #region 计数
    void OnEnable()
    {
        // Subscribes only while enabled; OnDisable removes the handler so the static event stops
        // calling a disabled component.
        StudyItem.TriggerEnterHandler += qzCount;
    }

    void OnDisable()
    {
        StudyItem.TriggerEnterHandler -= qzCount;
    }

    /// <summary>
    /// 计数
    /// </summary>
    void qzCount(StudyItemType _siType, Collider _collider)
    {
        // Only collisions with the player-tagged object count.
        if (!_collider.gameObject.CompareTag(CommonStr.Instance.PlayerStr))
            return;
        // An item that does not match the current goal, or any item outside the mode, leaves the
        // totals and the HUD unchanged.
        if (StudyItemTool.IsFruit(_siType) && IsInQinZiMode && ChildInfo.CurGoal == QinZiGameTarget.MOREFRUIT)
            FinishPanelLogic.m_pIns.totalFruit++;
        else if (StudyItemTool.IsNumer(_siType) && IsInQinZiMode &&ChildInfo.CurGoal == QinZiGameTarget.MORENUMBER)
            FinishPanelLogic.m_pIns.totalNumber++;
        else
            return;
        // Only the goal's items are counted, so the sum is this run's result. The HUD shows it, and
        // the second player's overtake.
        int tCount = FinishPanelLogic.m_pIns.totalFruit + FinishPanelLogic.m_pIns.totalNumber;
        CurrentGameResult = tCount;
        QinZiPanelLogic.m_pIns.ChangeGoalNumber(tCount);
        // The overtake check runs only in round two, when the first player's result is already
        // recorded.
        if (CurrentGameNum == 2)
            WhetherExceed(tCount);
    }
    #endregion

    /// <summary>
    /// 交换亲子的皮肤时使用
    /// </summary>
    public void ChangeSuit()
    {
        // With the same role, only the first player's stored suit is applied; with different
        // roles, each role gets its own stored suit.
        if (ChildInfo.RoleType == ParentInfo.RoleType)
        {
            //本次游戏穿上一次游戏的皮肤
            if (ChildInfo.IsChild == true)
            {
                ChildInfo.ChangeSuit();
            }
            else
            {
                ParentInfo.ChangeSuit();
            }
        }
        else
        {
            ChildInfo.ChangeSuit();
            ParentInfo.ChangeSuit();
        }
    }
}
