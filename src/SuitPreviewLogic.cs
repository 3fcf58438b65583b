/*
 * Runs the suit preview panel. The change-suit buttons toggle a stored per-hero flag and call
 * DressThisSuit. That swaps the preview model's suit, and also the in-run model when the suit is
 * unlocked and the hero state is not UNLOCK. It then records the preview index, and
 * UpdateSuitAboutShow refreshes every box: lock conditions, video-unlock progress, introduction,
 * unlock box and buttons. CanAdvUnlockClothes stores the hero and suit that
 * Invoke_AdvUnlockAchieve later unlocks, so that button acts on the last suit checked.
 */
using System;
using System.Collections.Generic;
using GameDefine;
using GameLogicNew.RoleLogicNew;
using UnityEngine;

public class SuitPreviewLogic : MonoBehaviour
{
    public static SuitPreviewLogic m_pIns = null;

    public GameObject AttributeBoxObj;
    public GameObject UnlockIconFaceBoxObj; //铁面的解锁
    public GameObject UnlockBoxObj;
    public GameObject SuitAccessConditionObj;
    public GameObject SuitIntroduceObj;
    public UILabel SuitAccessConditionTxt, SuitCandyPriceNum;

    public GameObject SuitAccessUseLantObj;
    public UILabel SuitAccessUseLantTxt;
    public UILabel SuitNameTxt, SuitDescTxt;

    public List<UISprite> CurrencyIconLst;

    public GameObject ChangeSuitBtnObj;
    public UISprite ChangeSuitButText;

    public GameObject FingerAnimObj;

	public GameObject MultiChoiceObj, Choice2Obj;
	public UILabel[] MultiSuitNameTxt;
	public GameObject CurChoiceObj;


    /// <summary>
    /// /视频解锁相关
    /// </summary>
    public GameObject AdvUnlockObj;
    public UILabel AdvTimesAndMax;//第几次
    public GameObject AdvUnlockAchieveBtn;
    private int HeroClothesIndex;
    private int ClothIndex;


	public GameObject SuitTwoObj;


	void Awake()
    {
        m_pIns = this;
    }

    //检查是否可以视频解锁
    //解锁数据判断，_hero, int _index
    public void CanAdvUnlockClothes(bool roleUnlock,int _hero, int _index)
    {
        Debug.Log("roleUnlock：" + roleUnlock + "   _hero：" + _hero + "    _index：" + _index);
        // Stored before any early return, so the achieve button targets the most recently checked
        // hero and suit.
        HeroClothesIndex = _hero;
        ClothIndex = _index;

        // When this check fails, AdvUnlockObj is left as it was.
        if (!Singleton<ADStrategy>.Instance.isVideoRevive())
        {
            return;
        }
        //测试的时候第一套装就是第一位的，所以服饰几就是几。
        if (_hero == HeroType.IronFaceMan && _index == 1 && LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) != 1)//如果是铁面人的icon脸
        {
            // This case is checked before roleUnlock, so the progress shows for IronFaceMan suit 1
            // until the stored IconFaceHasBuy flag is 1, whatever roleUnlock says.
            refeshAdvUnlockDisplay(150);
            return;
        }
        if (roleUnlock)
        {
            AdvUnlockObj.SetActive(false);
            return;
        }
        // Only these hero and suit pairs offer video unlock, each with its own required count of
        // successful videos; any other suit hides the panel.
        if (_hero == HeroType.BHSon && _index == 3)
        {
            refeshAdvUnlockDisplay(100);
        }
        else if (_hero == HeroType.BHFather && _index == 2)
        {
            refeshAdvUnlockDisplay(50);
        }
        //铁面男厂商服饰
        else if (_hero == HeroType.IronFaceMan && _index == 2)
        {
            refeshAdvUnlockDisplay(200);
        }
        else//就不显示。
        {
            AdvUnlockObj.SetActive(false);
        }
    }

    //刷新当前显示
    private void refeshAdvUnlockDisplay(int advTimeMax)
    {
        SuitAccessConditionObj.SetActive(false);
        AdvUnlockObj.SetActive(true);
        int allAchieveTimes = ALBERIXManager.sharedInstance.AllVideoAdvSuccessTime;
        // The shown count is capped at the target. Example: 70 successes against 50 shows "50 /
        // 50" with the achieve button; 30 against 100 shows "30 / 100" without it.
        if (allAchieveTimes >= advTimeMax)
        {
            AdvUnlockAchieveBtn.SetActive(true);
            allAchieveTimes = advTimeMax;
        }
        else
        {
            AdvUnlockAchieveBtn.SetActive(false);
        }
        AdvTimesAndMax.text = allAchieveTimes + " / " + advTimeMax;
    }

    //自身解锁
    public void Invoke_AdvUnlockAchieve()
    {
        UnityEngine.Debug.LogError("Invoke_AdvUnlockAchieve : " + HeroClothesIndex +",ClothIndex:"+ClothIndex);
        //在游戏中失败界面点击铁面的icon的解锁按钮。
        if (HeroClothesIndex == HeroType.IronFaceMan && ClothIndex == 1)
        {
            CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
            AdvUnlockObj.SetActive(false);
        }
        else
        {
            //各个角色视频解锁完后直接解锁。
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(HeroClothesIndex, ClothIndex);
            AdvUnlockObj.SetActive(false);
        }
    }

    public void UpdateSuitAccessCondition(bool _show, int _hero = 1, int _index = 1)
    {
        if (!_show)
        {
            SuitAccessConditionObj.SetActive(false);
            return;
        }
        SuitAccessConditionObj.SetActive(true);

        // Config keys join hero and suit with an underscore, so hero 3 suit 2 reads "3_2".
        SuitInfo info =
            Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];
        // A lantern requirement replaces the text condition: the lantern count is shown and the
        // condition label is emptied.
        if (info.LanternNeed > 0)
        {
            SuitAccessUseLantObj.SetActive(true);
            ExMethod.SetText(SuitAccessUseLantTxt, info.LanternNeed);
            ExMethod.SetText(SuitAccessConditionTxt, string.Empty);
        }
        else
        {
            SuitAccessUseLantObj.SetActive(false);
            ExMethod.SetText(SuitAccessConditionTxt, info.GetCondition);
        }
        int curNeed = 0;
        CURRENCY_TYPE type = CURRENCY_TYPE.GEM;
        // Only the last currency entry is kept. An empty array leaves price 0 with the GEM type,
        // which draws the candy icon.
        for (int i = 0; i < info.CurrencyNeed.Length; i++)
        {
            curNeed = (int)info.CurrencyNeed[i].CurrencyValue;
            type = info.CurrencyNeed[i].CurrencyType;
        }

        for (int i = 0; i < CurrencyIconLst.Count; i++)
        {
            // GEM uses the candy sprite at height 33; every other type uses the gold sprite at 27.
            CurrencyIconLst[i].spriteName = type == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";
            CurrencyIconLst[i].height = type == CURRENCY_TYPE.GEM ? 33 : 27;
        }
        ExMethod.SetText(SuitCandyPriceNum,curNeed);

        // UpdateSuitIntroduce runs after this in UpdateSuitAboutShow, so its choice decides
        // whether the introduction stays visible.
        SuitIntroduceObj.SetActive(true);
    }

    public void UpdateSuitIntroduce(bool _show, int _hero = 0, int _index = 0)
    {
        // Suit 1 never gets an introduction. For other suits, each "X" in the effect text becomes
        // the config value.
        if (!_show || _index == 1)
        {
            SuitIntroduceObj.SetActive(false);
            return;
        }
        SuitInfo info =
            Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[_hero + "_" + _index];

        ExMethod.SetText(SuitNameTxt, info.Name);
        ExMethod.SetText(SuitDescTxt, info.SpecialEffStr.Replace("X", info.ConfigValue.ToString()));

        SuitIntroduceObj.SetActive(true);
    }

    public void DressThisSuit(int _hero, int _index)
    {
        CharacterManager.m_pIns.ChangeThisSuit(_hero, _index);
        // The run model only changes when the suit is unlocked and the hero is not in the UNLOCK
        // state; the preview model above changes regardless.
        if (Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index) &&
            GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
        {
            RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(_index);
            RoleRunLogic.m_pIns.ModelLogicObj.SetHeroRender();
        }
        // Must come before UpdateSuitAboutShow, which reads the preview index to decide whether
        // suit 1 is shown.
        Singleton<ChangeSuitManager>.Instance.SetRolePreviewSuitIndex(_hero, _index);
        UpdateSuitAboutShow(_hero, _index);

    }

	public void UpdateSuitAboutShow(int _hero, int _index)
	{
		bool roleThisUnlock = Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(_hero, _index);
		// True for suit 1 of any hero, though only IronFaceMan gets separate icon-face handling
		// below.
		bool isIconFace = Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(_hero) == 1;

		AttributeBoxObj.SetActive(isIconFace);
		if (_hero == HeroType.IronFaceMan && isIconFace)
		{
			UnlockBoxObj.SetActive(false);
		}
		else
		{
			UnlockIconFaceBoxObj.SetActive(false);
		}

		if (roleThisUnlock)//if判断所有与锁相关
		{//解锁
			// Only an unlocked suit becomes the role's current suit; a locked one stays preview
			// only.
			Singleton<ChangeSuitManager>.Instance.SetRoleNowSuitIndex(_hero, _index);
			UpdateSuitAccessCondition(false);
		}
		else
		{//上锁
			UpdateSuitAccessCondition(true, _hero, _index);
		}

        CanAdvUnlockClothes(roleThisUnlock, _hero, _index);
        //一些信息对默认服饰和未解锁服饰无效
        UpdateSuitIntroduce(_index != 0, _hero, _index);
		// The unlock box shows only for suit 1 of a hero other than IronFaceMan, and only when
		// that hero is in the UNLOCK state.
		if (_index == 1 && _hero != HeroType.IronFaceMan)
		{//是默认服饰且不是铁面人
			UnlockBoxObj.SetActive(GameRunningData.m_pIns.LoadedHeroInfoMap[_hero].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK ? true : false);
			UnlockIconFaceBoxObj.SetActive(false);
		}
		else
		{
            UnlockBoxObj.SetActive(false);
        }

		int roleSuitTotalNum = Singleton<ChangeSuitManager>.Instance.GetRoleSuitNumber(_hero);
		if (roleSuitTotalNum == 1)
		{//只有一套
			ChangeSuitBtnObj.SetActive(false);
		}
		else
		{//有两套
			ChangeSuitBtnObj.SetActive(true);
		}

		if (_hero == HeroType.BHSon || _hero == HeroType.MeiXian)
		{//需要显示另外两套，显示xx时装
			SuitTwoObj.SetActive(true);
		}
		else
		{
			SuitTwoObj.SetActive(false);
		}

        UpdateSuitButton();
    }

    public void Invoke_ChangeSuitBtn()
    {
        int _hero = CharacterPanelLogic.m_pIns.PreSeeRoleType; 
        int maxUnlockHero = MainPanelLogic.m_pIns.GetCurUnlockRole();
        //出去在看别的页面就是-1 
        //CurPanelName != PANEL_NAME.CHARACTER_PANEL当前是在详情页，刚刚解锁，页面中会显示下一个，第三个角色会如此。
        if(maxUnlockHero != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            _hero = maxUnlockHero;
            CharacterPanelLogic.m_pIns.PreSeeRoleType = maxUnlockHero;
        }

        MultiChoiceObj.SetActive(false);
        int _index = 0;

		// The stored flag toggles between suits 2 and 1. A fresh hero goes to suit 2, plays the
		// effect and sets the flag to 1; the next press returns to suit 1 and clears it.
		if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview" + _hero, 0) == 1)
        {
            _index = 1;
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 0);
        }
        else
        {
            _index = 2;
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 1);
			RoleModel.m_pIns.ShowSpecialEffect();
		}

        DressThisSuit(_hero, _index);
		// Clearing the second button's flag makes its next press go to suit 3 rather than back to
		// 1.
		LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 0);

		// Checks IronFaceMan's preview index whichever hero is shown; at 2 or more the icon-face
		// box is hidden.
		if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(HeroType.IronFaceMan) >= 2)
		{//装除icon脸之外的。
			UnlockIconFaceBoxObj.SetActive(false);
		}
		else if (CharacterPanelLogic.m_pIns.PreSeeRoleType == HeroType.IronFaceMan)
		{//换外的外套
			UnlockBoxObj.SetActive(false);
            UnityEngine.Debug.LogError("Invoke_ChangeSuitBtnTwo111111111111111111111111111111111");
        }
		else
		{
			UnlockIconFaceBoxObj.SetActive(false);
		}
	}

	public void Invoke_ChangeSuitBtnTwo()
	{
		int _hero = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        int maxUnlockHero = MainPanelLogic.m_pIns.GetCurUnlockRole();

        //出去在看别的页面就是-1 
        //CurPanelName != PANEL_NAME.CHARACTER_PANEL当前是在详情页，刚刚解锁，页面中会显示下一个，第三个角色会如此。
        if (maxUnlockHero != -1 && UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            _hero = maxUnlockHero;
        }
        // Only BHSon and MeiXian have a third suit. Unlike the first button, this handler does not
        // write the replacement hero back to PreSeeRoleType.
        if (_hero != HeroType.BHSon && _hero != HeroType.MeiXian)
		{//第二套只有这两个人有
			return;
		}
		MultiChoiceObj.SetActive(false);
		int _index = 0;

		// Toggles between suits 3 and 1 with its own flag, mirroring the first button.
		if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickSuitPreview_2" + _hero, 0) == 1)
		{
			_index = 1;
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 0);
		}
		else
		{
			_index = 3;
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview_2" + _hero, 1);
			RoleModel.m_pIns.ShowSpecialEffect();
		}

		DressThisSuit(_hero, _index);
		LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _hero, 0);

		if (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(HeroType.IronFaceMan) >= 2)
		{//装除icon脸之外的。
			UnlockIconFaceBoxObj.SetActive(false);
		}
		else if (CharacterPanelLogic.m_pIns.PreSeeRoleType == HeroType.IronFaceMan)
		{//换外的外套
			UnlockBoxObj.SetActive(false);
            UnityEngine.Debug.LogError("Invoke_ChangeSuitBtnTwo！！！！！！！！！！！！！！！！！！！！");
        }
		else
		{
			UnlockIconFaceBoxObj.SetActive(false);
		}
	}

    //按钮显示
    [SerializeField]
    SuitButtonItem[] suitButtonItem;
    public void UpdateSuitButton()
    {
        for (int i = 0; i < suitButtonItem.Length; i++)
            suitButtonItem[i].Init();
    }
}
