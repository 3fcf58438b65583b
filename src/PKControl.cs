using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The PK rival's run, on the object tagged Rival: it runs on its own SpeedManager beside the
/// player, uses the round's items (dash, shield, titan) at their distances, throws its weapon back
/// at the player while ThrowDistance ahead, takes the player's hits while unprotected, flashes its
/// texture when hit, and its HP bar follows it.
/// </summary>
public class PKControl : MonoBehaviour
{
    public static PKControl m_pIns;

    /// <summary>Where the HP bar sits above the rival.</summary>
    public Vector3 HPBarOffset = new Vector3(0f, 2.5f, 0f);
    /// <summary>Seconds between the rival's throws while it is ahead, and their attack.</summary>
    public float ThrowSpace = 2f;
    public float WeaponAttack = 10f;
    /// <summary>Metres the rival must be ahead to throw, so that a player sees the throw coming.</summary>
    public float ThrowDistance = 20f;

    public SpeedManager CurSpeedManager { get; private set; }
    public NPCSkillBase CurSkill { get; private set; }
    public RoleTexture CurRoleTexture { get; private set; }
    public bool BeInShield;
    public bool BeInTitan;
    public bool BeCovered;
    public float Length { get; private set; }
    public int HP { get; private set; }
    private int maxHP;

    private NPCSwitchRoleTextureLogic switchTextureLogic;
    private HeroModelLogic modelLogic;
    private PKCurNPC curNPC;
    private PKLogic.TurnConfig turn;
    private string[] itemPlan;
    private int nextItem;
    private NPCICPDash dash;
    private NPCICPShield shield;
    private NPCICPTitanDrug titan;
    private float throwTime;

    void Awake()
    {
        m_pIns = this;
        CurSpeedManager = GetComponent<SpeedManager>();
        switchTextureLogic = new NPCSwitchRoleTextureLogic(this);
        modelLogic = new HeroModelLogic(transform);
        gameObject.SetActive(false);
    }

    public bool BeInDash
    {
        get { return dash != null && !dash.IsFinish(); }
    }

    /// <summary>
    /// The round's rival starts its run from the start line, at full HP.
    /// </summary>
    public void StartRun()
    {
        ResetNPC(false);
        gameObject.SetActive(true);
        PKNPCType npcType = PKLogic.m_pIns.NPCType;
        curNPC = PKLogic.m_pIns.CurNPCMap[npcType];
        curNPC.Reset();
        turn = PKLogic.m_pIns.CurTurnConfig;
        itemPlan = turn.NPCItems.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
        CurSkill = NPCSkillBase.Create(npcType, curNPC.NPCLevel);
        modelLogic.ShowHero((int)npcType);
        CurRoleTexture = modelLogic.CurrentModel.GetComponent<RoleTexture>();
        maxHP = HP = turn.NPCHP;
        CurSpeedManager.InitSpeed = turn.NPCSpeed;
        CurSpeedManager.Reset(true);
        NPCViewLogic.m_pIns.ShowHP(1f);
    }

    /// <summary>
    /// Ends its items, puts its textures back and, with _hide, takes it off the road.
    /// </summary>
    public void ResetNPC(bool _hide)
    {
        dash = null;
        shield = null;
        titan = null;
        BeInShield = false;
        BeInTitan = false;
        switchTextureLogic.Reset();
        Length = 0f;
        nextItem = 0;
        throwTime = 0f;
        if (_hide)
        {
            NPCViewLogic.m_pIns.HideHP();
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        CurSpeedManager.Pause(!PKRunningLogic.m_pIns.IsRunning || GameUIController.m_pIns.m_PauseGame || DeathControl.m_pIns.IsDead);
        if (CurSpeedManager.CurSpeed <= 0f)
        {
            return;
        }
        Length = Mathf.Min(Length + CurSpeedManager.CurSpeed * Time.deltaTime, PKRunningLogic.m_pIns.RoadDistance);
        curNPC.RunTo(Length, turn);
        useItems();
        if (dash != null) dash.Update();
        if (shield != null) shield.Update();
        if (titan != null) titan.Update();

        float ahead = Length - RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
        Vector3 player = RoleControl.m_pIns.transform.position;
        transform.position = new Vector3(player.x, player.y, player.z + ahead);
        if (ahead >= 0f && HP > 0)
        {
            NPCViewLogic.m_pIns.ShowHPObj();
        }
        NPCViewLogic.m_pIns.UpdateNPCHP(ahead, transform.position + HPBarOffset);
        throwTime += Time.deltaTime;
        if (ahead > ThrowDistance && throwTime >= ThrowSpace) throwWeapon();
    }

    /// <summary>
    /// Throws the rival's weapon from its hand back at the player, as the player's hero throws its
    /// own, level and slower than the player's, so that a change of lane or a jump avoids it; the
    /// manager takes it back 2 s later. The type, direction, mass and gravity are the values a saved
    /// weapon prefab would hold.
    /// </summary>
    private void throwWeapon()
    {
        throwTime = 0f;
        PKNPCType npcType = PKLogic.m_pIns.NPCType;
        WeaponType type = (WeaponType)((int)npcType - 1);
        NPCWeapon weapon = NPCWeaponManager.m_pIns.GetWeapon(type);
        weapon.WeaponType = type;
        weapon.ForceDirect = Vector3.back * 5f;
        weapon.GetComponent<Rigidbody>().mass = WeaponManager.m_pIns.WeaponMass;
        weapon.GetComponent<Rigidbody>().useGravity = false;
        weapon.Init(npcType, modelLogic.CurrentModel.GetComponent<Hero>().WeaponRoot.transform, WeaponAttack);
        weapon.ThrowAway();
        NPCWeaponManager.m_pIns.CollectWeapon(weapon, 2f);
    }

    /// <summary>
    /// Uses each planned item ("ItemName:metres:seconds") once its distance is reached; one still
    /// on is lengthened instead.
    /// </summary>
    private void useItems()
    {
        while (nextItem < itemPlan.Length)
        {
            string[] plan = itemPlan[nextItem].Split(':');
            if (Length < float.Parse(plan[1], System.Globalization.CultureInfo.InvariantCulture))
            {
                return;
            }
            nextItem++;
            float time = float.Parse(plan[2], System.Globalization.CultureInfo.InvariantCulture);
            switch (ItemType.GetTypeByName(plan[0]))
            {
                case ItemType.ICPDash:
                    if (BeInDash) dash.AddCondition(time);
                    else
                    {
                        switchTextureLogic.BeforeDash();
                        dash = new NPCICPDash(time);
                        dash.BeginItem(this);
                    }
                    break;
                case ItemType.ICPShield:
                    if (shield != null && !shield.IsFinish()) shield.AddCondition(time);
                    else
                    {
                        shield = new NPCICPShield(time);
                        shield.BeginItem(this);
                    }
                    break;
                case ItemType.ICPTitanDrug:
                    if (titan != null && !titan.IsFinish()) titan.AddCondition(time);
                    else
                    {
                        titan = new NPCICPTitanDrug(time);
                        titan.BeginItem(this);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// A hit of the player's weapon: dash and titan ignore it, a shield takes it and breaks,
    /// otherwise the rival loses HP, flashes, and at 0 HP the round ends.
    /// </summary>
    public void BeAttack(int _hurt)
    {
        if (HP <= 0 || BeInDash || BeInTitan)
        {
            return;
        }
        if (BeInShield)
        {
            BeInShield = false;
            return;
        }
        HP = Mathf.Max(0, HP - _hurt);
        switchTextureLogic.SwitchTexture();
        NPCViewLogic.m_pIns.ShowHP((float)HP / maxHP);
        if (HP == 0)
        {
            PKRunningLogic.m_pIns.EndRound(PKEND_TYPE.NPCDeath);
        }
    }
}
