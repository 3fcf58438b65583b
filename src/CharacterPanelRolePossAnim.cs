/*
 * Drives a character model's idle animation on several UI panels and in parent-child PK results.
 * Update advances two timers only while the current panel is the character, upgrade, rank or
 * rank-detail panel, or while a parent-child result is shown after SetQinZi. Every 8 seconds it
 * picks a random Joke clip and a matching "Stand" voice line, and every 3.5 seconds it blinks and
 * changes the mouth through ExpressionLogic. SetQinZi and SetQinZiFail switch to win or lose
 * presentation and set wing visibility from the role's or NPC's level. ResetQinZi undoes the win
 * state, AppearPoss plays the entrance clip and resets through init, and Init sets the role used
 * for voice lookups.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using CustomLitJson;
using GameMessage;

/// <summary>
/// 人物姿势动画脚本
/// </summary>
public class CharacterPanelRolePossAnim : MonoBehaviour {

    /// <summary>
    /// Seconds between random pose changes in Update; at 60 frames per second that is about 480
    /// frames.
    /// </summary>
    private static float POSS_CHANGE_TIME = 8.0f;
    /// <summary>
    /// Seconds between one blink-and-mouth change and the next.
    /// </summary>
    private static readonly float EXPRESSION_CHANGE_TIME = 3.5f;
    private float animTimeCounter;
    private float expressionTimeCounter;

    /// <summary>
    /// Set by SetQinZi and cleared by ResetQinZi. It lets Update run during the parent-child show
    /// mode and sends RandomChangePoss to the win branch.
    /// </summary>
    private bool qinZiWinSound = false;

    //人物脸部表情
    public Animation m_Animation;
    /// <summary>
    /// Overwritten in Awake by whatever ExpressionLogic is on this object, so the inspector value
    /// does not survive; Update skips expressions when it is null.
    /// </summary>
    public ExpressionLogic ExpressionLogicObj;//表情控制

    //人物的翅膀
    public GameObject Wing;

    //亲子赢得人物姿势动画时候，赢得对象
    private int winIndex = -1;

    //人物的姿势的位置
    private static readonly Vector3 characterPanelpos = new Vector3(0.21f, -0.57f, 0.0f);

    private static readonly string animName_Default = "Idle";

    private static readonly string animName_1 = "Joke1";
    private static readonly string animName_2 = "Joke2";
    private static readonly string animName_3 = "Joke3";
    private static readonly string animName_Appear = "Appear";

    /// <summary>
    /// Passed to PlayNowHeroSound for the pose and appear voice lines; stays BHSon until Init is
    /// called.
    /// </summary>
    private int curRoleType = HeroType.BHSon;

    void Awake() {
        // Update uses m_Animation without a null check, so this object needs an Animation
        // component.
        m_Animation = GetComponent<Animation>();
        ExpressionLogicObj = GetComponent<ExpressionLogic>();
        m_Animation.Play(animName_Default);
    }
    // Use this for initialization
    void Start() {
        animTimeCounter = 0;
        expressionTimeCounter = 0;
    }

    /// <summary>
    /// Restores the fixed panel position and rotation, which also removes the offset QinZiLoseAnim
    /// adds. It clears both timers so the next pose change comes a full 8 seconds after AppearPoss.
    /// </summary>
    void init() {
        transform.localPosition = characterPanelpos;
        transform.localRotation = Quaternion.identity;
        animTimeCounter = 0.0f;
        expressionTimeCounter = 0.0f;
    }

    // Update is called once per frame
    void Update() {
        {
            // A loss through SetQinZiFail never sets qinZiWinSound, so in show mode only a winner
            // gets timed poses.
            if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL
                || UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL
                || (QinZiResultPanelLogic.m_pIns.InQinZiShowModel && qinZiWinSound)
                || UILogic.m_pIns.CurPanelName == PANEL_NAME.RANK_PANEL
                || UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL) {
                animTimeCounter += Time.deltaTime;
                if (animTimeCounter >= POSS_CHANGE_TIME) {
                    RandomChangePoss(m_Animation);
                    // The counter is reset to zero rather than reduced by the interval, so any
                    // time past 8 seconds is dropped.
                    animTimeCounter = 0.0f;
                }

                if (ExpressionLogicObj != null) {
                    expressionTimeCounter += Time.deltaTime;
                    if (expressionTimeCounter >= EXPRESSION_CHANGE_TIME) {
                        ExpressionLogicObj.Nictation();
                        ExpressionLogicObj.RandomChangeMouth();
                        expressionTimeCounter = 0.0f;
                    }
                }
                // Once the current clip has stopped, the model blends back to Idle on the next
                // frame.
                if (m_Animation.isPlaying == false) {
                    m_Animation.CrossFade(animName_Default);
                }
            }
        }

    }
    /// <summary>
    /// 亲子PK赢得后，重置Qinzi
    /// </summary>
    public void ResetQinZi() {
        qinZiWinSound = false;
        // Clears the 90-degree tilt from QinZiLoseAnim; the raised position is restored only by
        // init.
        this.gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 亲子赢得之后，姿势动画向兄弟姐妹播放
    /// </summary>
    public void SetQinZi(int _index, bool _isNpc) {
        qinZiWinSound = true;
        // Keeps the winner's index so QinZiPlayWinSound voices that role rather than curRoleType.
        winIndex = _index;

        // NPC wings depend on the current NPC's level, player wings on whether the role at _index
        // is at max level.
        if (_isNpc) {
            SetNpcWing();
        }
        else {
            SetWing(_index);
        }
    }

    /// <summary>
    /// 亲子输了之后，播放输了的动画动作
    /// </summary>
    public void SetQinZiFail(int _index, bool _isNpc) {
        // Plays Fail at once and leaves qinZiWinSound unset, so no timed poses follow.
        QinZiLoseAnim(m_Animation, _index);

        if (_isNpc) {
            SetNpcWing();
        }
        else {
            SetWing(_index);
        }
    }

    private void SetWing(int _index) {
        // The wing appears only for a role at max level and is hidden otherwise.
        if (GameRunningData.m_pIns.RoleLevelMax(_index)) {
            ShowWing();
        }
        else {
            HideWing();
        }
    }

    private void SetNpcWing() {
        PKCurNPC curNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        int maxpow = 30;
        // An NPC level below 30 hides the wing; 30 or above shows it.
        if (curNPC.NPCLevel < maxpow) {
            HideWing();
        }
        else {
            ShowWing();
        }
    }

    /// <summary>
    /// 随机姿势动画
    /// </summary>
    public void RandomChangePoss(Animation _animation) {
        //pk和亲子PK时候，没有表情变换
        if (QinZiLogic.m_pIns.IsInQinZiMode == false && PKRunningLogic.m_pIns.BeInPKModel == false) {
            // Outside both PK and parent-child mode the normal pose-and-voice path runs.
            possAndSound(_animation);
        }
        else if (qinZiWinSound) {
            // Inside PK or parent-child mode only a parent-child winner animates; a plain PK gets
            // no pose change.
            QinZiPlayWinSound(_animation);
        }
    }
    private void possAndSound(Animation _animation) {
        if (_animation == null) {
            return;
        }
        int clipCount = 2;
        // The int Range excludes its maximum, so index is 0 or 1 and only Joke1 or Joke2 is
        // chosen.
        int index = UnityEngine.Random.Range(0, clipCount);
        switch (index) {
            case 0:
                _animation.CrossFade(animName_1);
                break;
            case 1:
                _animation.CrossFade(animName_2);
                break;
        }
        // During the tutorial on the upgrade panel the pose still plays, but its voice is skipped.
        if (TutorialManager.m_pIns.m_Enable && UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL) {
            return;
        }
        if (index >= 2 || index < 0) {
            index = 0;
        }
        // Index 0 plays "Stand1" and index 1 plays "Stand2", matching the chosen Joke clip.
        CharacterPanelLogic.m_pIns.PlayNowHeroSound(curRoleType, "Stand" + (index + 1));
    }

    private void QinZiLoseAnim(Animation _animation, int _index) {
        if (_animation == null) {
            return;
        }
        //人物处于站立姿势的动作相对会比较坐在地上的人物高一点，需要根据位置调整
        if (_index == 1 || _index == 4 || _index == 8) {
            // For indexes 1, 4 and 8 the model is tipped 90 degrees about X and raised 0.38. The
            // offset is added, so repeated calls stack until init restores characterPanelpos.
            this.gameObject.transform.localEulerAngles = new Vector3(90, 0, 0);
            this.gameObject.transform.localPosition += new Vector3(0, 0.38f, 0);
        }
        _animation.Play("Fail");
    }

    private void QinZiPlayWinSound(Animation _animation) {

        if (_animation == null) {
            return;
        }
        // The range depends on how many clips the component has: with 6 clips, Range(0, 3) yields
        // 0, 1 or 2. Index 2 falls to the default case and plays Joke1, and the clamp below turns
        // it into "Stand1".
        int clipCount = _animation.GetClipCount() - 3;
        int index = UnityEngine.Random.Range(0, clipCount);
        switch (index) {
            case 0:
                _animation.CrossFade(animName_1);
                break;
            case 1:
                _animation.CrossFade(animName_2);
                break;
            default:
                _animation.CrossFade(animName_1);
                break;
        }
        if (index >= 2 || index < 0) {
            index = 0;
        }

        RoleRunLogic.m_pIns.PlaySpecifyHeroSound(winIndex, "Stand" + (index + 1));
    }

    /// <summary>
    /// 角色界面出现，角色姿势动作设置
    /// </summary>
    public void AppearPoss() {
        // The entrance voice is skipped during the tutorial, but the Appear clip still plays.
        if (TutorialManager.m_pIns.m_Enable == false)
            CharacterPanelLogic.m_pIns.PlayNowHeroSound(curRoleType, "Characteristic");

        m_Animation.Play(animName_Appear);
        init();
    }

    void OnEnable() {
        transform.localRotation = Quaternion.identity;
        // Resets rotation and calls RoleModel.Reset each time the model is shown.
        RoleModel.m_pIns.Reset(this.transform);//重置动作种类
    }

    void OnDisable() {
        transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// 在人物角色身后添加翅膀(只有亲子模式中才用的到)
    /// </summary>
    public void ShowWing() {
        // Wing must be assigned in the inspector; both wing methods use it without a check.
        Wing.SetActive(true);
    }

    public void HideWing() {
        Wing.SetActive(false);
    }

    public void Init(int _roleType) {
        // Call before the model's voices are needed, since both PlayNowHeroSound calls use this
        // type.
        curRoleType = _roleType;
    }
}
