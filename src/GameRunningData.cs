using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The player's state and save: currencies, heroes, collection, settings and best run. Everything
/// is saved through LocalInfoLogic as it changes, so a restart keeps the player's progress.
/// </summary>
public class GameRunningData : MonoBehaviour
{
    public static GameRunningData m_pIns;

    public const int RoleLevelMaxValue = 30;
    /// <summary>
    /// Level L of a hero's property costs L times this many coins.
    /// </summary>
    public const int UpgradeCoinStep = 1000;

    // Channel flags of the build.
    public bool m_bIsUnityVer;
    public bool m_bIsAloneEgame;
    public bool m_bIsGamebaseVer;
    public bool IsDegnjiChannal;
    public bool DisableTutorial;
    public bool NeedMoveShowPos;
    [HideInInspector]
    public bool m_bIsActivityAwared;

    public IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> CurrencyInfoMap { get; private set; }
    public IDictionary<int, HeroInfoBase> LoadedHeroInfoMap { get; private set; }
    public CollectionManager CollectionManager { get; private set; }
    public SimpleGameConfigBase GameConfigInfo { get; private set; }
    public StatisticsInfo SingleStatisticsInfo { get; private set; }
    public event Action<int> OnChangeCurHeroEvent;

    /// <summary>
    /// Loads the saved archive, so that every other component finds it from its own Awake on.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
        CurrencyInfoMap = new Dictionary<CURRENCY_TYPE, CurrencyTypeValuePair>();
        foreach (CURRENCY_TYPE type in new[] { CURRENCY_TYPE.GOLD, CURRENCY_TYPE.GEM })
        {
            string key = "Currency" + (int)type;
            var pair = new CurrencyTypeValuePair(type, LocalInfoLogic.m_pIns.GetInt(key, 0));
            pair.OnCurrencyNumChange += (int _value) => LocalInfoLogic.m_pIns.SetInt(key, _value);
            CurrencyInfoMap.Add(type, pair);
        }
        LoadedHeroInfoMap = new Dictionary<int, HeroInfoBase>();
        foreach (int hero in HeroType.All)
        {
            LoadedHeroInfoMap.Add(hero, new HeroInfoBase(hero));
        }
        CollectionManager = new CollectionManager();
        GameConfigInfo = new SimpleGameConfigBase();
        SingleStatisticsInfo = new StatisticsInfo { Score = LocalInfoLogic.m_pIns.GetInt("BestScore", 0) };
        // The VIP data loads with the archive, so that it hears the server's date changes from the start.
        _ = Singleton<VipRunningData>.Instance;
    }

    /// <summary>
    /// Binds the character panel's currency display to the archive.
    /// </summary>
    public void InitArchiveLogic()
    {
        CharacterPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistItemBegin()
    {
        ItemBeginPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    public void RegistQuestion()
    {
        QuestionPanelLogic.m_pIns.BindCurStatisticsInfoShow(CurrencyInfoMap);
    }

    /// <summary>
    /// Keeps a finished run when it beats the best one.
    /// </summary>
    public void SubmitStatistics(StatisticsInfo _run)
    {
        if (_run.Score > SingleStatisticsInfo.Score)
        {
            SingleStatisticsInfo = _run;
            LocalInfoLogic.m_pIns.SetInt("BestScore", _run.Score);
        }
    }

    #region currency
    public void UpdateGold(int _delta)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GOLD].AddCurrency(_delta);
    }

    public void UpdateGem(int _delta)
    {
        CurrencyInfoMap[CURRENCY_TYPE.GEM].AddCurrency(_delta);
    }

    /// <summary>
    /// An award: currency, chips and medals to the collection, a cloth unlocks its suit.
    /// </summary>
    public void AcceptReward(ChipType _type, int _count)
    {
        if (_type == ChipType.Coin)
        {
            UpdateGold(_count);
        }
        else if (_type == ChipType.Gem)
        {
            UpdateGem(_count);
        }
        else if (_type >= ChipType.SonCloth)
        {
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(_type);
        }
        else
        {
            CollectionManager.GetItem((StudyItemType)_type, _count);
        }
    }

    /// <summary>
    /// Pays lanterns (or another collectable) out of the collection.
    /// </summary>
    public void LanternExchange(StudyItemType _type, int _count)
    {
        CollectionManager.GetItem(_type, -_count);
    }
    #endregion

    #region heroes
    public int CurHeroType
    {
        get { return LocalInfoLogic.m_pIns.GetInt("CurHeroType", HeroType.BHSon); }
        set
        {
            LocalInfoLogic.m_pIns.SetInt("CurHeroType", value);
            if (OnChangeCurHeroEvent != null)
            {
                OnChangeCurHeroEvent(value);
            }
        }
    }

    /// <summary>
    /// Makes an owned hero the one in use.
    /// </summary>
    public void ActiveHero(int _hero)
    {
        RoleRunningInfoBase info = LoadedHeroInfoMap[_hero].RoleRunningInfoObj;
        if (info.HeroState < HERO_STATE.ACTIVE)
        {
            return;
        }
        RoleRunningInfoBase cur = LoadedHeroInfoMap[CurHeroType].RoleRunningInfoObj;
        if (cur.HeroState == HERO_STATE.EQUIP)
        {
            cur.ChangeState(HERO_STATE.ACTIVE);
        }
        info.ChangeState(HERO_STATE.EQUIP);
        CurHeroType = _hero;
    }

    /// <summary>
    /// Buys a hero not yet owned at its price and puts it in use; when the player is short, the
    /// not-enough offer shows and nothing is bought. A hero with no price (the iron-face hero) is not
    /// sold for currency. Returns whether the hero was bought.
    /// </summary>
    public bool UnlockHero(int _hero)
    {
        CurrencyTypeValuePair[] need = ComputeUnlockNeed(_hero);
        if (need == null || LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState >= HERO_STATE.ACTIVE || !CurrencyInfoMap.IsCurrencyEnough(need))
        {
            return false;
        }
        CurrencyInfoMap.UseCurrency(need);
        LoadedHeroInfoMap[_hero].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
        ActiveHero(_hero);
        return true;
    }

    /// <summary>
    /// The price of a hero unlocked by chips: each chip held takes its share off the price. Null for
    /// a hero that no chips unlock.
    /// </summary>
    public CurrencyTypeValuePair[] ComputeUnlockNeed(int _hero)
    {
        ChipConfigInfo chip;
        if (!ChipManager.m_pIns.ConfigInfo.ConfigInfoMap.TryGetValue(_hero, out chip))
        {
            return null;
        }
        int need = chip.ChipNeedInfo.CCount;
        int missing = Mathf.Max(0, need - CollectionManager.PersistantCollectionMap[chip.ChipNeedInfo.CType].ItemCount);
        CurrencyTypeValuePair[] price = LoadedHeroInfoMap[_hero].RoleConfigInfoObj.UnlockNeedValue;
        var result = new CurrencyTypeValuePair[price.Length];
        for (int i = 0; i < price.Length; i++)
        {
            result[i] = new CurrencyTypeValuePair(price[i].CurrencyType, (price[i].CurrencyValue * missing + need - 1) / need);
        }
        return result;
    }

    /// <summary>
    /// Gives a hero that is not yet owned when the collection holds all the chips it needs.
    /// </summary>
    public void UnlockHeroByChips(StudyItemType _chip, int _hero)
    {
        ChipConfigInfo chip = ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[_hero];
        if (LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState < HERO_STATE.ACTIVE
            && CollectionManager.PersistantCollectionMap[_chip].ItemCount >= chip.ChipNeedInfo.CCount)
        {
            CharacterPanelLogic.m_pIns.AutoLockRoleSuccess(_hero);
        }
    }

    public bool IsAllHeroUnlcok()
    {
        foreach (var hero in LoadedHeroInfoMap.Values)
        {
            if (hero.RoleRunningInfoObj.HeroState < HERO_STATE.ACTIVE)
            {
                return false;
            }
        }
        return true;
    }

    public bool RoleLevelMax(int _hero)
    {
        return LoadedHeroInfoMap[_hero].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP) >= RoleLevelMaxValue;
    }

    /// <summary>
    /// Raises every property of the hero to the top level.
    /// </summary>
    public void UpgradeRoleToMax(int _hero)
    {
        RoleRunningInfoBase info = LoadedHeroInfoMap[_hero].RoleRunningInfoObj;
        foreach (RolePropertyType type in Enum.GetValues(typeof(RolePropertyType)))
        {
            while (info.GetPropertyCurLevel(type) < RoleLevelMaxValue)
            {
                info.UpgradeProperty(type);
            }
        }
    }

    /// <summary>
    /// The price of the property's next level.
    /// </summary>
    public CurrencyTypeValuePair[] GetUpgradeNeed(int _hero, RolePropertyType _type)
    {
        int level = LoadedHeroInfoMap[_hero].RoleRunningInfoObj.GetPropertyCurLevel(_type);
        return new[] { new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, level * UpgradeCoinStep) };
    }

    /// <summary>
    /// How many levels of the property the player can pay for now, for an owned hero.
    /// </summary>
    public int GetCanUpgradeHeroSkillNum(int _hero, RolePropertyType _type)
    {
        if (LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState < HERO_STATE.ACTIVE)
        {
            return 0;
        }
        int gold = CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue;
        int num = 0;
        for (int level = LoadedHeroInfoMap[_hero].RoleRunningInfoObj.GetPropertyCurLevel(_type); level < RoleLevelMaxValue && gold >= level * UpgradeCoinStep; level++)
        {
            gold -= level * UpgradeCoinStep;
            num++;
        }
        return num;
    }

    /// <summary>
    /// True when _hero is in use wearing suit _suitIndex, whose special effect then applies.
    /// </summary>
    public bool UseSuitSpecialEff(int _hero, int _suitIndex)
    {
        return CurHeroType == _hero && Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_hero) == _suitIndex;
    }

    /// <summary>
    /// The heroes whose new suits heal along the way (see the suits' special effects).
    /// </summary>
    private static readonly int[] healSuitHeroes = { HeroType.BHSon, HeroType.BHFather, HeroType.Sugar };

    public bool HasHealHPBuff()
    {
        return Array.IndexOf(healSuitHeroes, CurHeroType) >= 0 && Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(CurHeroType) >= 2;
    }
    #endregion

    /// <summary>
    /// Sets the music's volume while music is on.
    /// </summary>
    public void UpdateMusicVolume(float _volume)
    {
        if (GameConfigInfo.MusicState)
        {
            AudioManager.m_pIns.UpdateMusicVolume(_volume);
        }
    }
}
