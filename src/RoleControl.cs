using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The hero in the run: runs forward at SpeedManager's speed, changes lanes, jumps, throws its
/// weapon, and loses the HP of tagHitHpMap on hitting an obstacle.
/// </summary>
[RequireComponent(typeof(CharacterController))]
public class RoleControl : MonoBehaviour
{
    public static RoleControl m_pIns = null;
    /// <summary>HP an obstacle of each tag takes.</summary>
    public static readonly Dictionary<string, int> tagHitHpMap = new Dictionary<string, int> { { "Obstacle", 1 }, { "ObstacleBig", 2 } };
    public static bool MoveLeftTutorialFinishFlag, MoveRightTutorialFinishFlag, JumpTutorialFinishFlag;

    public float JumpSpeed = 9f;
    public float Gravity = 25f;
    public float LaneChangeSpeed = 15f;
    public float StartAnimTime = 1.5f;
    public float TutorialSlowLength = 10f;
    public int AttackNum = 3;
    public float AttackValue = 10f;
    public float AttackSpace = 0.3f;
    public float m_runAnimationSpeed = 1f;
    public string LanternActivityUrl;

    [HideInInspector] public bool PlaneAnimFlag, IsContinueAttack, attackBoss, HaveWeaponInHand;
    [HideInInspector] public int CurAttackNum;
    [HideInInspector] public Vector3 MoveDirection = Vector3.forward;

    public bool m_bDash
    {
        get { return SpeedManager.m_pIns.IsDash; }
    }

    public CharacterState State { get; private set; }
    public int Lane { get; private set; }
    private RoleMoveBase m_Move;
    private float m_VerticalSpeed;
    private SlowDown m_SlowDown;

    void Awake()
    {
        m_pIns = this;
        m_Move = new RoleMoveForward();
        m_Move.Init(this, RoleMoveType.Forward);
    }

    private bool canMove
    {
        get { return !GameUIController.m_pIns.m_PauseGame && !DeathControl.m_pIns.IsDead; }
    }

    void Update()
    {
        float forward = m_SlowDown != null ? m_SlowDown.Update() : SpeedManager.m_pIns.CurSpeed;
        if (!canMove || forward <= 0f) return;
        float dt = Time.deltaTime;
        Vector3 pos = transform.position;
        float dx = Mathf.Clamp(Lane * Common.LANE_WIDTH - pos.x, -LaneChangeSpeed * dt, LaneChangeSpeed * dt);
        float dy;
        if (FlyControl.m_pIns.BeInAir)
        {
            m_VerticalSpeed = 0f;
            dy = Mathf.Clamp(FlyControl.m_pIns.FlyHeight - pos.y, -JumpSpeed * dt, JumpSpeed * dt);
        }
        else
        {
            m_VerticalSpeed -= Gravity * dt;
            dy = m_VerticalSpeed * dt;
        }
        m_Move.Update(new Vector3(dx, dy, forward * dt));
        if ((m_Move.CollisionFlags & CollisionFlags.Below) != 0 && State == CharacterState.Jumping)
        {
            m_VerticalSpeed = 0f;
            State = CharacterState.Running;
            playAnim("run");
        }
    }

    /// <summary>
    /// The switch step's slow-down ends only with the move its arrow asks for, which is then done.
    /// </summary>
    public void MoveLeft()
    {
        changeLane(-1);
        if (TutorialSwitchRoad.LeftTutorialFlag && !MoveLeftTutorialFinishFlag) { m_SlowDown = null; MoveLeftTutorialFinishFlag = true; }
    }

    public void MoveRight()
    {
        changeLane(1);
        if (TutorialSwitchRoad.RightTutorialFlag && !MoveRightTutorialFinishFlag) { m_SlowDown = null; MoveRightTutorialFinishFlag = true; }
    }

    private void changeLane(int _dir)
    {
        if (!canMove || Mathf.Abs(Lane + _dir) > 1) return;
        Lane += _dir;
        playAnim(_dir < 0 ? "left" : "right");
    }

    /// <summary>
    /// While the jump tutorial waits paused for the first jump, that jump resumes the game.
    /// </summary>
    public void Jump()
    {
        if (TutorialJump.JumpTutorialFlag && !JumpTutorialFinishFlag && GameUIController.m_pIns.m_PauseGame)
        {
            GameUIController.m_pIns.PauseGame(false);
        }
        if (!canMove || State == CharacterState.Jumping || FlyControl.m_pIns.BeInAir) return;
        JumpTutorialFinishFlag |= TutorialJump.JumpTutorialFlag;
        m_VerticalSpeed = JumpSpeed;
        State = CharacterState.Jumping;
        playAnim("jump");
    }

    /// <summary>
    /// Throws AttackNum weapons, one each AttackSpace seconds.
    /// </summary>
    public void Attack()
    {
        if (!canMove || IsContinueAttack) return;
        IsContinueAttack = true;
        CurAttackNum = AttackNum;
        throwWeapon();
    }

    public void ContinueAttack2()
    {
        CurAttackNum--;
        if (CurAttackNum > 0 && canMove)
        {
            throwWeapon();
        }
        else
        {
            IsContinueAttack = false;
            CurAttackNum = 0;
        }
    }

    private void throwWeapon()
    {
        HaveWeaponInHand = true;
        playAnim(RoleLogic.m_pIns.GetAttackAnim());
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<Hero>().Attack(AttackValue);
    }

    public void TutorialSlowDown()
    {
        m_SlowDown = new SlowDown(TutorialSlowLength, SpeedManager.m_pIns.CurSpeed);
    }

    public void PlayHurtAnimWithoutSoundAnim(int _hitHP)
    {
        playAnim("hurt");
        RoleRunLogic.m_pIns.ReduceHP(DEATH_TYPE.DType_BLOCK, _hitHP);
    }

    /// <summary>
    /// Plays the start animation (the paper plane when one is used); then the run truly starts,
    /// except in the first tutorial run, where the opening dialogs come first.
    /// </summary>
    public void PlayStartPaperAnim()
    {
        PlaneAnimFlag = RoleRunLogic.m_pIns.IBPaperPlane;
        playAnim(PlaneAnimFlag ? "paperplane" : RoleLogic.m_pIns.m_CurrentAnimEvent.HeroAnim.GetAppearAnim());
        Invoke("startRun", StartAnimTime);
    }

    private void startRun()
    {
        PlaneAnimFlag = false;
        if (TutorialManager.m_pIns.m_Enable && !TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            GameUIController.m_pIns.PauseGame(true);
            // The run's opening dialog (the title's story is 0 to 2).
            TutorialDialogManager.m_pIns.TutorialDialogLogic(3);
            return;
        }
        MainCameraAnimController.m_pIns.StartGameTruly();
    }

    public void Revive(float _rate)
    {
        DeathControl.m_pIns.Reset();
        State = CharacterState.Running;
        m_VerticalSpeed = 0f;
        RoleRunLogic.m_pIns.Revive(_rate);
        playAnim("run");
    }

    public void Reset()
    {
        CancelInvoke();
        transform.position = Vector3.zero;
        Lane = 0;
        m_VerticalSpeed = 0f;
        m_SlowDown = null;
        State = CharacterState.Running;
        PlaneAnimFlag = IsContinueAttack = attackBoss = HaveWeaponInHand = false;
        CurAttackNum = 0;
    }

    /// <summary>
    /// Puts the hero at the start of a PK round.
    /// </summary>
    public void PKGameSet()
    {
        Reset();
    }

    /// <summary>
    /// A PK round starts with the weapon in hand, ready for the rival.
    /// </summary>
    public void PKGameStart()
    {
        HaveWeaponInHand = true;
    }

    void OnCollisionEnter(Collision _collision)
    {
        hit(_collision.collider);
    }

    void OnTriggerEnter(Collider _other)
    {
        hit(_other);
    }

    /// <summary>
    /// Obstacles take HP, mud slows the hero, item boxes give their item, and the tutorial's boxes
    /// ask for its tips and lessons.
    /// </summary>
    private void hit(Collider _other)
    {
        string tag = _other.tag;
        int hitHP;
        if (tagHitHpMap.TryGetValue(tag, out hitHP)) RoleLogic.m_pIns.BeAttack(DEATH_TYPE.DType_BLOCK, hitHP);
        else if (tag == CommonStr.Instance.MudTrickStr && MudTrpLogic.m_pIns != null) MudTrpLogic.m_pIns.EnterMud();
        else if (tag == "TriggerEnterLeft") TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
        else if (tag == "TriggerEnterRight") TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
        else if (tag == "TriggerEnterUp") TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
        else if (tag == "TriggerEnterShield") TutorialLogic.m_pIns.ItemPurchaseUseTutorial();
        else if (ItemLogic.ItemType.GetTypeByName(tag) > 0)
        {
            RoleLogic.m_pIns.AddItem(ItemLogic.ItemType.GetTypeByName(tag));
            _other.gameObject.SetActive(false);
        }
    }

    private void playAnim(string _anim)
    {
        RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<DynamicAnimControl4Hero>().CrossFade(_anim);
    }
}
