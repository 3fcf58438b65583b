using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using GameLogicNew.ItemLogic;

/// <summary>
/// The hero's run: HP, the run's statistics (distance, score, coins, kills), the items at work,
/// the hero model and the hero's voice.
/// </summary>
public class RoleRunLogic : MonoBehaviour
{
    public static RoleRunLogic m_pIns = null;
    public int MaxHP = 3;
    public int CoinScore = 10;
    public int KillScore = 100;
    public float HurtInvincibleTime = 1f;
    public float ReviveInvincibleTime = 3f;
    public int[] DistanceTips = { 200, 500, 1000, 2000, 5000 };

    public StatisticsInfo CurStatisticsInfo = new StatisticsInfo();
    public HeroModelLogic ModelLogicObj { get; private set; }
    public int HP { get; private set; }
    public bool IBPaperPlane { get; private set; }

    private readonly Dictionary<int, float> itemTimeMap = new Dictionary<int, float>();
    private float invincibleTime;
    private bool sorbCoin;
    private float startZ;
    private int tipIndex;
    private DEATH_TYPE deathType;
    private bool tutorialFinishLine;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        ModelLogicObj = new HeroModelLogic(RoleControl.m_pIns.transform);
        ModelLogicObj.ShowHero(GameRunningData.m_pIns.CurHeroType);
    }

    public bool BeInvincible
    {
        get { return invincibleTime > 0f || FlyControl.m_pIns.BeInAir || IsItemActive(ItemType.IPShield) || IsItemActive(ItemType.ICPShield) || IsItemActive(ItemType.ICPTitanDrug); }
    }

    /// <summary>True while coins fly to the hero (the magnet).</summary>
    public bool SorbCoin
    {
        get { return sorbCoin || IsItemActive(ItemType.ICPMagnet); }
    }

    public bool IsItemActive(int _itemType)
    {
        return itemTimeMap.GetValueByKey(_itemType) > 0f;
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame || DeathControl.m_pIns.IsDead) return;
        float dt = Time.deltaTime;
        foreach (var type in new List<int>(itemTimeMap.Keys)) itemTimeMap[type] -= dt;
        invincibleTime -= dt;

        float length = RoleControl.m_pIns.transform.position.z - startZ;
        CurStatisticsInfo.Score += Mathf.Max(0, (int)length - (int)CurStatisticsInfo.Length) * ScoreMultipleLogic.m_pIns.Multiply;
        CurStatisticsInfo.Length = Mathf.Max(CurStatisticsInfo.Length, length);
        if (GameRunningData.m_pIns.HasHealHPBuff())
        {
            SuitSkillLogic.m_pIns.UseSuitHealHPSkill((int)CurStatisticsInfo.Length);
        }
        GameUIController.m_pIns.UpdateGameNumberDisplay();
        checkTutorialFinishLine();
    }

    /// <summary>
    /// The first tutorial run ends at its finish line with the tutorial's dialog.
    /// </summary>
    private void checkTutorialFinishLine()
    {
        if (tutorialFinishLine || !TutorialManager.m_pIns.m_Enable || TutorialManager.m_pIns.IsBossTutorial()
            || RoleControl.m_pIns.transform.position.z < TutorialDialogManager.FinishLinePosZ) return;
        tutorialFinishLine = true;
        GameUIController.m_pIns.PauseGame(true);
        TutorialDialogManager.m_pIns.TutorialDialogLogic(-1);
    }

    /// <summary>
    /// A new run: full HP, empty statistics, the current hero shown.
    /// </summary>
    public void GameStart(bool _useBeginItem)
    {
        CurStatisticsInfo = new StatisticsInfo();
        HP = MaxHP;
        itemTimeMap.Clear();
        invincibleTime = 0f;
        tipIndex = 0;
        tutorialFinishLine = false;
        startZ = RoleControl.m_pIns.transform.position.z;
        IBPaperPlane = _useBeginItem && ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBPlane) > 0;
        ModelLogicObj.ShowHero(GameRunningData.m_pIns.CurHeroType);
        RoleLogic.m_pIns.LogicInfoInit();
        SuitSkillLogic.m_pIns.Reset();
        HPTipManager.m_pIns.SetWorldTrans(RoleControl.m_pIns.transform);
        ScoreMultipleLogic.m_pIns.ResetMultiply();
    }

    /// <summary>
    /// The run truly starts: the begin items bought for it (plane, dash, more HP) are used up.
    /// </summary>
    public void GameRealStart(bool _useBeginItem)
    {
        if (!_useBeginItem) return;
        foreach (var type in new[] { ItemType.IBPlane, ItemType.IBDash, ItemType.IBMoreHP })
        {
            if (ItemClassManager.m_pIns.ItemRunningObj.UseItem(type)) applyItem(type);
        }
    }

    /// <summary>
    /// Uses one of the player's props (dash, heal, shield) from the run's buttons.
    /// </summary>
    public bool UseItem(int _itemType)
    {
        if (DeathControl.m_pIns.IsDead || !ItemClassManager.m_pIns.ItemRunningObj.UseItem(_itemType)) return false;
        applyItem(_itemType);
        return true;
    }

    /// <summary>
    /// An item picked up on the road.
    /// </summary>
    public void AddItem(int _itemType)
    {
        applyItem(_itemType);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
    }

    private void applyItem(int _itemType)
    {
        float effect = ItemClassManager.m_pIns.GetEffectValue(_itemType);
        float time = effect * Singleton<VipRunningData>.Instance.GetVipInfo().PropExTimeLongRate;
        if (_itemType == ItemType.IPHealHP) HealHP((int)effect);
        else if (_itemType == ItemType.IBMoreHP) HP += (int)effect;
        else if (_itemType == ItemType.IBPlane || _itemType == ItemType.ICPPlane) FlyControl.m_pIns.StartFly(time);
        else if (_itemType == ItemType.IBDash || _itemType == ItemType.IPDash || _itemType == ItemType.ICPDash) SpeedManager.m_pIns.StartDash(time);
        else itemTimeMap[_itemType] = time;
        MainPanelLogic.m_pIns.RefreshHP();
    }

    /// <summary>
    /// Road items are laid only while no item is at work.
    /// </summary>
    public bool BeCanCreateItem(int _roadID)
    {
        foreach (var time in itemTimeMap.Values) if (time > 0f) return false;
        return !FlyControl.m_pIns.BeInAir && !SpeedManager.m_pIns.IsDash;
    }

    public void SetEnableSorbCoin(bool _enable)
    {
        sorbCoin = _enable;
    }

    public void AddCoin(int _value)
    {
        CurStatisticsInfo.Gold += _value;
        CurStatisticsInfo.Score += _value * CoinScore * ScoreMultipleLogic.m_pIns.Multiply;
        AddFever();
        SoundController.m_pIns.PlaySoundByName("Coin", false);
    }

    public void AddKill()
    {
        CurStatisticsInfo.MonsterKill++;
        CurStatisticsInfo.Score += KillScore * ScoreMultipleLogic.m_pIns.Multiply;
    }

    /// <summary>
    /// Each coin adds fever; a full fever raises the score multiple.
    /// </summary>
    public void AddFever()
    {
        CurStatisticsInfo.SetFever(CurStatisticsInfo.Fever + 1);
        if (CurStatisticsInfo.Fever >= ScoreMultipleLogic.m_pIns.FeverMax)
        {
            CurStatisticsInfo.SetFever(0);
            ScoreMultipleLogic.m_pIns.AddMultiply();
        }
    }

    public void HealHP(int _hp)
    {
        HP = Mathf.Min(MaxHP, HP + _hp);
        HPTipManager.m_pIns.ShowAdd("+" + _hp);
        MainPanelLogic.m_pIns.RefreshHP();
    }

    public void BeAttack(DEATH_TYPE _deathType, int _hitHP)
    {
        if (DeathControl.m_pIns.IsDead || BeInvincible || RoleControl.m_pIns.m_bDash) return;
        SoundController.m_pIns.PlaySoundByName("Hurt", false);
        RoleControl.m_pIns.PlayHurtAnimWithoutSoundAnim(_hitHP);
        deathType = _deathType;
    }

    /// <summary>
    /// Takes HP, flashes the hero and keeps it safe a moment; at no HP the hero dies.
    /// </summary>
    public void ReduceHP(DEATH_TYPE _deathType, int _hitHP)
    {
        HP = Mathf.Max(0, HP - _hitHP);
        deathType = _deathType;
        invincibleTime = HurtInvincibleTime;
        HPTipManager.m_pIns.ShowReduce("-" + _hitHP);
        SwitchRoleTextureLogic.m_pIns.SwitchTexture();
        MainPanelLogic.m_pIns.RefreshHP();
        if (HP <= 0) RoleLogic.m_pIns.EnterDeath();
    }

    /// <summary>
    /// The hero falls; MeiXian's second suit revives once by itself, else the revive offer comes.
    /// </summary>
    public void EnterDeath()
    {
        if (DeathControl.m_pIns.IsDead) return;
        DeathControl.m_pIns.Die(deathType);
        SpeedManager.m_pIns.SetEnable(false);
        if (GameRunningData.m_pIns.UseSuitSpecialEff(HeroType.MeiXian, 2) && SuitSkillLogic.m_pIns.UseSuitReviveSkill()) return;
        GameUIController.m_pIns.EnterDeath(deathType);
    }

    public void Revive(float _rate)
    {
        HP = Mathf.Max(1, (int)(MaxHP * _rate));
        invincibleTime = ReviveInvincibleTime;
        MainPanelLogic.m_pIns.RefreshHP();
    }

    /// <summary>
    /// Hands the finished run to the saved data: its score for the best run, its coins (more at a
    /// VIP's coin rate).
    /// </summary>
    public void UpdateCurStatisticsInfo()
    {
        GameRunningData.m_pIns.SubmitStatistics(CurStatisticsInfo);
        GameRunningData.m_pIns.UpdateGold((int)(CurStatisticsInfo.Gold * Singleton<VipRunningData>.Instance.GetVipInfo().UPCoinRate));
    }

    /// <summary>
    /// The index of the distance tip passed at this length, or -1.
    /// </summary>
    public int ProcDistanceTip(int _length)
    {
        if (tipIndex < DistanceTips.Length && _length >= DistanceTips[tipIndex]) return tipIndex++;
        return -1;
    }

    /// <summary>
    /// Fills the current model's transform and animation events; returns its attack style (the
    /// suit number).
    /// </summary>
    public int LogicInfoInit(ref Transform _rolePosTrans, ref RoleAnimEvent _animEvent)
    {
        _rolePosTrans = ModelLogicObj.CurrentModel.transform;
        _animEvent = ModelLogicObj.CurrentModel.GetComponent<RoleAnimEvent>();
        return Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(GameRunningData.m_pIns.CurHeroType);
    }

    public string GetAttackAnimName(int _attack)
    {
        return "attack" + _attack;
    }

    public void PlayHeroSound(string _soundName)
    {
        PlaySpecifyHeroSound(GameRunningData.m_pIns.CurHeroType, _soundName);
    }

    public void PlaySpecifyHeroSound(int _heroType, string _soundName)
    {
        SoundPlayerController.m_pIns.PlaySoundByName(HeroManager.Instance.GetHeroInfo(_heroType).SoundPrefix, _soundName);
    }
}
