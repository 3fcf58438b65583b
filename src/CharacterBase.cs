/*
 * Shows one hero on the character panel. ShowModel hides the previous model, swaps in the given
 * model and circle, records the role type, fills the state panel and the level and skill text,
 * then plays an appear clip. ShowSkillDescTxt and FullSeeHide write the same two labels, so
 * whichever runs later decides what is shown. ChangeModel and ResetModel move the current model
 * between two panel poses and share the modelShrunk flag, so ResetModel restores scale only after
 * a ChangeModel that shrank it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;
using GameDefine;

/// <summary>
/// 角色展示 类
/// </summary>
public class CharacterBase : MonoBehaviour {
    [HideInInspector]
    public GameObject RoleModelObj;

    [HideInInspector]
    public GameObject HeroCircle;

    public GameObject ActiveCharacter;
    public GameObject UnlockCharacter;
    public GameObject EquipCharacter;
    public UILabel HeroNameTxt;
    public UILabel HeroSkillDes;
    public UILabel HeroUnlockDes;
    public UILabel HeroCurLevel;
    public UILabel HeroUnlockGoldText;
    public UILabel HeroUnlockGemText;

    /// <summary>
    /// Stays -1 until ShowModel first runs. ShowSkillDescTxt looks this value up in
    /// LoadedHeroInfoMap, so it only works after a ShowModel call.
    /// </summary>
    private int curRoleType = -1;

    public int CurRoleType {
        get { return curRoleType; }
        private set {
            if (this.curRoleType != value) {
                this.curRoleType = value;
            }
        }
    }

    /*GameObject在编辑器赋值，这Mono注册获取*/
    IDictionary<int, GameObject> cacheMap = new Dictionary<int, GameObject>();

    public virtual void ShowModel(HeroInfoBase _heroInfo, GameObject _heroCircle, GameObject _heroModel, CharacterPanelRolePossAnim _posAnim) {
        // Hides the previously stored model before the reference is replaced; once the assignment
        // below runs, the old model can no longer be reached from here.
        hideRoleModel();

        /*游戏中的中英文处理*/
        RoleModelObj = _heroModel;
        ExMethod.SetText(this.HeroNameTxt, _heroInfo.RoleConfigInfoObj.CurRoleName);
        HeroCircle = _heroCircle;
        if (HeroCircle != null) {
            HeroCircle.SetActive(true);
        }

        CurRoleType = _heroInfo.ThisRoleType;

        //界面UI
        showRoleStats(_heroInfo);
        ShowSkillDescTxt();

        //角色模型和视频
        RoleModelObj.SetActive(true);
        var animCom = RoleModelObj.GetComponent<Animation>();

        // Picks the clip from the suit being previewed. Role 3 previewing suit 2 maps to 2, so
        // Appear2 plays; role 2 with suit 2 has no entry, gets 1 and plays Appear.
        if (getRoleSuit2Appear(CurRoleType) == 2)
        {
            animCom.Play("Appear2");
        }
        else
        {
            animCom.Play("Appear");
        }

        //光柱Anim
        if (_posAnim != null) {
            _posAnim.AppearPoss();
        }
    }

    /// <summary>
    /// Used as a dictionary key. As a struct it compares by its two fields, so a freshly built
    /// roleSuit(1,2) finds the entry added for (1,2).
    /// </summary>
    struct roleSuit
    {
        public int RoleType;
        public int SuitNum;
        public roleSuit(int _r, int _s)
        {
            RoleType = _r;
            SuitNum = _s;
        }
    }
    static readonly IDictionary<roleSuit, int> roleSuitSpecialAppear = new Dictionary<roleSuit, int>()
    {
        { new roleSuit(1,2), 2 },
        { new roleSuit(3,2), 2 },
        { new roleSuit(4,2), 2 },
        { new roleSuit(5,2), 2 },
        { new roleSuit(8,2),2},
    };

    private int getRoleSuit2Appear(int _role)
    {
        int suitIndex = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_role);

        if (roleSuitSpecialAppear.ContainsKey(new roleSuit(_role, suitIndex)))
        {
            return roleSuitSpecialAppear[new roleSuit(_role, suitIndex)];
        } else
        {
            return 1;
        }
    }

    private void showRoleStats(HeroInfoBase _heroInfo) {
        ActiveCharacter.SetActive(false);
        UnlockCharacter.SetActive(false);
        EquipCharacter.SetActive(false);

        // The default case shows the unlock panel without filling its price labels, so those keep
        // their earlier text.
        switch (_heroInfo.RoleRunningInfoObj.HeroState) {
            case HERO_STATE.UNLOCK:
                UnlockCharacter.SetActive(true);
                changeHeroUnlockMoney(_heroInfo.RoleConfigInfoObj.UnlockNeedValue);
                break;
            case HERO_STATE.EQUIP:
                EquipCharacter.SetActive(true);
                break;
            case HERO_STATE.ACTIVE:
                ActiveCharacter.SetActive(true);
                break;
            default:
                UnlockCharacter.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Both labels are zeroed first, so a currency missing from the array shows 0. Any entry that
    /// is not gold goes to the gem label, and with two such entries the last one wins. Example:
    /// [GOLD 500, GEM 20] shows 500 and 20.
    /// </summary>
    private void changeHeroUnlockMoney(CurrencyTypeValuePair[] _needCurrencyArr) {
        ExMethod.SetText(this.HeroUnlockGoldText, 0);
        ExMethod.SetText(this.HeroUnlockGemText, 0);
        CurrencyTypeValuePair item = null;
        for (int i = 0; i < _needCurrencyArr.Length; i++) {
            item = _needCurrencyArr[i];
            if (item.CurrencyType == CURRENCY_TYPE.GOLD) {
                ExMethod.SetText(this.HeroUnlockGoldText, item.CurrencyValue);
            } else {
                ExMethod.SetText(this.HeroUnlockGemText, item.CurrencyValue);
            }
        }
    }

    public virtual void HideModel() {
        hideRoleModel();

        if (HeroCircle != null) {
            HeroCircle.SetActive(false);
        }
    }

    private void hideRoleModel() {
        if (RoleModelObj != null) {
            RoleModelObj.SetActive(false);
        }
    }

    public void ShowSkillDescTxt() {
        HeroConfigInfo heroConfigInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[this.CurRoleType].RoleConfigInfoObj;
        RoleRunningInfoBase curRunningInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[this.CurRoleType].RoleRunningInfoObj;
        // The shown level is the HP property level, and the same number indexes LevelEVMap for the
        // skill value.
        int curLevel = curRunningInfo.GetPropertyCurLevel(RolePropertyType.HP);
        ExMethod.SetText(this.HeroCurLevel, "LV:" + curLevel);
        // 获取技能信息
        SkillUnit skillInfo = SkillManager.m_pIns.SkillConfigObj.SkillMap[heroConfigInfo.SType];
        // 获取当前技能等级的技能参数
        float curSkillParameter = skillInfo.LevelEVMap[curLevel];
        ExMethod.SetText(this.HeroSkillDes, skillInfo.SkillDesc.Replace("X", curSkillParameter.ToString()));

        // When this role's full-level preview flag is stored as 1 and the role is not yet at max
        // level, the preview text replaces the level and skill labels just written.
        if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + CurRoleType, 0) == 1 && !GameRunningData.m_pIns.RoleLevelMax(CurRoleType))
        {
            FullSeeHide();
        }
    }

    static readonly Vector3 characterPanelpos = new Vector3(0.21f, -0.85f, 0f);
    static readonly Vector3 upgradePanelPos = new Vector3(1.28f, 1.1f, 0);
    public void ChangeModel()
    {
        // Shrinks only when scale x is above 3, and ResetModel undoes only that shrink: for example
        // 4 becomes 2.2 here and 4 again there, while 2 stays 2.
        modelShrunk = RoleModelObj.transform.localScale.x > 3;
        if (modelShrunk)
        {
            RoleModelObj.transform.localScale = RoleModelObj.transform.localScale * 0.55f;
        }
        RoleModelObj.transform.localPosition = upgradePanelPos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
        if (GameRunningData.m_pIns.NeedMoveShowPos)
        {
        }
    }

    static readonly Vector3 upgradePanelPos_fullScr = new Vector3(0.84f, 1.1f, 0);
    bool modelShrunk;
    public void ResetModel()
    {
        // Divides by the same 0.55 only after a shrink recorded by ChangeModel; without a prior
        // ChangeModel the scale is left alone.
        if (modelShrunk) RoleModelObj.transform.localScale = RoleModelObj.transform.localScale / 0.55f;
        RoleModelObj.transform.localPosition = characterPanelpos;
        RoleModelObj.transform.localRotation = Quaternion.identity;
    }

    public void FullSeeHide()
    {
        ExMethod.SetText(this.HeroSkillDes, "满级预览");
        ExMethod.SetText(this.HeroCurLevel, "LV:" + 30);
    }
}
