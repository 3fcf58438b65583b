/*
 * Defines the shop entries that show an item's price, name and description, plus the purchase, use
 * and upgrade rules for three kinds of entry. ItemInShopBase fills the price labels from
 * ItemClassManager, keeps the shared purchase check that deducts currency, and picks between the
 * video and buy buttons. BeginItemInShop sells start-of-run items. ItemInMainPanelShop sells and
 * uses in-run items and keeps a ProgressCntrol for the active effect. UpgradeItemInShop shows the
 * upgrade price and level, runs the forced-upgrade tutorial steps, and marks whether an upgrade is
 * affordable.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class ItemInShopBase : MonoBehaviour {
    public int CurItemType;
    public CurrencyTypeValuePair[] CurrencyNeed;
    
    public List<UISprite> CurrencyIconLst;
    public List<UILabel> CurrencyValueLst;
    public UILabel ItemName;
    public UILabel ItemDesc;

    public GameObject ButtonObj;
    public GameObject CurrencyObj;
    public GameObject FullLevelObj;

    public GameObject advButtonObj;
    public GameObject buyButtonObj;
    public GameObject buyconObj;

    /// <summary>
    /// Exactly one of the two groups is active: the video button, or the buy button with its
    /// currency icon. Either object may be left unassigned.
    /// </summary>
    private void OnEnable() {
        if(advButtonObj != null) {
            advButtonObj.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
        }
        if (buyButtonObj != null) {
            buyButtonObj.SetActive(!Singleton<ADStrategy>.Instance.isVideoRevive());
        }
        if (buyconObj != null) {
            buyconObj.SetActive(!Singleton<ADStrategy>.Instance.isVideoRevive());
        }
    }

    public virtual void Init() {
        // Icons and values are indexed by the integer value of each entry's CurrencyType, so both
        // lists must be ordered by that enum and be long enough for every type returned. Currency
        // types absent from the price keep whatever state they had.
        CurrencyNeed = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(CurItemType);
        for (int i = 0; i < CurrencyNeed.Length; i++) {
            var m_currencyType = (int) CurrencyNeed[i].CurrencyType;
            // A zero or negative price hides the icon and clears the label. For example, a price
            // of 50 shows the icon and "X50".
            if (CurrencyNeed[i].CurrencyValue <= 0) {
                CurrencyIconLst[m_currencyType].enabled = false;
                CurrencyValueLst[m_currencyType].SetText(string.Empty);
            } else {
                CurrencyIconLst[m_currencyType].enabled = true;
                CurrencyValueLst[m_currencyType].SetText("X" + CurrencyNeed[i].CurrencyValue);
            }
        }
        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
    }

    /// <summary>
    /// Deducts the price when it returns true. A player who already holds the item's MaxNum is not
    /// charged. This base version plays no sound; ItemInMainPanelShop adds one.
    /// </summary>
    protected virtual bool couldBuyIPItem(int _itemType, int _itemNum = 1) {
        var _currencyPair = ItemClassManager.m_pIns.GetCurrencyNeed4Purchase(_itemType, _itemNum);
        if (ItemClassManager.m_pIns.ItemRunningObj.IsOverMax(_itemType, _itemNum)) {
            return false;
        }

        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_currencyPair)) {
            return false;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_currencyPair);
        return true;
    }

}

public class BeginItemInShop : ItemInShopBase {
    //商店里开局道具
    public UILabel SurplusNumber;

    /// <summary>
    /// Besides the base price and text, shows how many of the item the player still holds.
    /// </summary>
    public override void Init() {
        base.Init();
        SurplusNumber.SetText(ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType));
    }

    /// <summary>
    /// 响应事件：购买开局道具
    /// </summary>
    public virtual void Invoke_BuyBeginItem() {
        // The price is charged inside couldBuyIPItem; a false result from GetItem is only logged.
        if (couldBuyIPItem(CurItemType)) {
            var getItemResult = ItemClassManager.m_pIns.GetItem(CurItemType);
            if (getItemResult == false) {
                MyDebug.LogError("Item count has been Max!!");
            }
        } else { }

    }
}

public class ItemInMainPanelShop : ItemInShopBase {
    //商店里可使用道具
    public UILabel CandyRMBNumber;
    /// <summary>
    /// Tracks the effect started by the last successful use; it is null when no effect is running.
    /// </summary>
    private ProgressCntrol pc;


    public override void Init() {
        base.Init();
    }

    void Start() { }

    /// <summary>
    /// 响应事件：购买
    /// </summary>
    /// <returns>The begin item.</returns>
    public virtual int Invoke_BuyBeginItem() {
        // Returns the held count whether or not the purchase went through, so a caller can refresh
        // its label either way.
        if (couldBuyIPItem(CurItemType)) {
            var getItemResult = ItemClassManager.m_pIns.GetItem(CurItemType);
            if (getItemResult == false) {
                MyDebug.LogError("Item count has been Max!!");
            }
        } else { }
        int result = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
        return result;
    }

    protected override bool couldBuyIPItem(int _itemType, int _itemNum = 1) {
        var _result = base.couldBuyIPItem(_itemType, _itemNum);
        if (_result) {
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
        }
        return _result;
    }

    /// <summary>
    /// 响应事件：使用道具
    /// </summary>
    /// <returns>The begin item.</returns>
    public virtual int Invoke_UseBeginItem() {
        // There are three outcomes. If an effect is still running, nothing is used and the current
        // count is returned. If the use succeeds, the new count is returned and a new effect
        // starts. Otherwise the result stays -1.
        int result = -1;
        if (pc != null && !pc.IsFinish()) {
            result = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
            return result;
        }
        // Any finished effect is finished and dropped before the new use is attempted.
        ResetEffectProgress();
        if (RoleRunLogic.m_pIns.UseItem(CurItemType)) {
            string itemName = string.Empty;
            // Only these three types get a name for FinishUseItem; any other type reports an empty
            // name.
            if(this.CurItemType == GameLogicNew.ItemLogic.ItemType.IPDash) {
                itemName = "IPDash";
            } else if (this.CurItemType == GameLogicNew.ItemLogic.ItemType.IPHealHP) {
                itemName = "IPHealHP";
            } else if (this.CurItemType == GameLogicNew.ItemLogic.ItemType.IPShield) {
                itemName = "IPShield";
            }
            CollectInfoManager.instance.FinishUseItem(itemName);
            result = ItemClassManager.m_pIns.GetItemSurplusNumber(CurItemType);
            // The effect strength comes from the config entry for the item's current level; that
            // entry is cast to ItemInfoAdvance to read EffectValue.
            int _level = (int) ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap[CurItemType];
            GameLogicNew.ItemLogic.ItemInfoAdvance _advanceInfo = (GameLogicNew.ItemLogic.ItemInfoAdvance) ItemClassManager.m_pIns.ItemConfigObj.ItemConfigMap[CurItemType][_level];

            pc = new ProgressCntrol(CurItemType, _advanceInfo.EffectValue);
        } else { }
        return result;
    }

    public void ResetEffectProgress() {
        if (pc != null) {
            pc.Finish();
            pc = null;
        }
    }

    /// <summary>
    /// Advances the running effect with an argument of 0 each call, and does nothing when no effect
    /// exists.
    /// </summary>
    public void CallUpdate() {
        if (pc != null) {
            pc.Update(0);
        } else { }
    }

    /// <summary>
    /// Dereferences pc without a null check, so this must be called only while an effect exists,
    /// after a successful use and before ResetEffectProgress.
    /// </summary>
    public virtual void AddCondition(float _deltaCondition) {
        pc.AddCondition(_deltaCondition);
    }

    /// <summary>
    /// Same precondition as AddCondition: pc must be non-null.
    /// </summary>
    public virtual bool IsFinish() {
        return pc.IsEnd();
    }
}

public class UpgradeItemInShop : ItemInShopBase {
    //商店里升级道具
    public UILabel CurLevel;
    public UILabel MaxLevel;
    public GameObject CouldUpgradeObj;

    /// <summary>
    /// 这个Advance意味着有经验曲线。
    /// </summary>
    public override void Init() {
        // Does not call base.Init: the labels show the upgrade price rather than the purchase
        // price, and the max level is added.
        updateInfo();
        MaxLevel.SetText(ItemClassManager.m_pIns.GetMaxLevel(CurItemType));
    }

    private void updateInfo() {
        var _currencyPairArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
        for (int i = 0; i < _currencyPairArr.Length; i++) {
            var m_currencyType = (int) _currencyPairArr[i].CurrencyType;
            // Same icon rules as the purchase price, but the value is shown without the "X"
            // prefix.
            if (_currencyPairArr[i].CurrencyValue <= 0) {
                CurrencyIconLst[m_currencyType].enabled = false;
                CurrencyValueLst[m_currencyType].SetText(string.Empty);
            } else {
                CurrencyIconLst[m_currencyType].enabled = true;
                CurrencyValueLst[m_currencyType].SetText(_currencyPairArr[i].CurrencyValue);
            }

        }
        ItemName.SetText(ItemClassManager.m_pIns.GetItemName(CurItemType));
        ItemDesc.SetText(ItemClassManager.m_pIns.GetItemDesc(CurItemType));
        CurLevel.SetText(ItemClassManager.m_pIns.GetCurLevel(CurItemType));

        // Switches to the full-level state only; nothing in this class switches the button and
        // price back.
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType)) {
            ButtonObj.SetActive(false);
            CurrencyObj.SetActive(false);
            FullLevelObj.SetActive(true);
        }
    }

    void showUpgradeEff() {
        // The effect is attached to the item name, offset locally, and destroyed after 0.7
        // seconds.
        GameObject _eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_POWERUP);
        _eff.transform.parent = ItemName.gameObject.transform;
        _eff.transform.localPosition = new Vector3(-120, -24, 0);
        GameObject.Destroy(_eff, 0.7f);
    }

    /// <summary>
    /// 响应事件：升级道具
    /// </summary>
    public virtual bool Invoke_UpgradeItem() {
        // Upgrades are refused outright while a forced restart is pending.
        if (FinishPanelLogic.m_pIns.IsForceRestart) return false;
        // In the forced-powerup tutorial only two clicks pass. The first is ICPPlane while IsFirst
        // is true, which clears IsFirst. The second is ICPMagnet once IsFirst is false, which ends
        // the forced mode and triggers ForceRestart. Any other click returns false. Both accepted
        // clicks still go through the normal upgrade below.
        if (Singleton<PowerupLogic>.Instance.IsForcePowerup) {
            if (Singleton<PowerupLogic>.Instance.IsFirst && CurItemType == GameLogicNew.ItemLogic.ItemType.ICPPlane) {
                //强制升级，升级一次。
                TutorialDialogManager.m_pIns.ForceClick(new Vector3(160, 842, 0), "FingerAnim");
                Singleton<PowerupLogic>.Instance.IsFirst = false;
            } else if (!Singleton<PowerupLogic>.Instance.IsFirst && CurItemType == GameLogicNew.ItemLogic.ItemType.ICPMagnet) {
                TutorialDialogManager.m_pIns.ResetForceClick();
                Singleton<PowerupLogic>.Instance.IsForcePowerup = false;
                FinishPanelLogic.m_pIns.ForceRestart();
            } else {
                return false;
            }
        } else { }

        if (couldUpgradeItem(CurItemType)) {
            ItemClassManager.m_pIns.UpgradeItem(CurItemType);
            updateInfo();
            SoundController.m_pIns.PlaySoundByName("LevelUp", false);
            // After the level changes, the powerups panel recounts which items can be upgraded.
            PowerupsPanelLogic.m_pIns.CouldUpgradeItemNumber();
            if(CurItemType == GameLogicNew.ItemLogic.ItemType.ICPLottery) {
                LotteryManager.m_pIns.LRunningData.Upgrade();
            }
            showUpgradeEff();
            return true;
        }
        return false;
    }

    private bool couldUpgradeItem(int _itemType) {
        // Funds are checked before the max level, so an unaffordable max-level item logs the
        // currency message. Currency is deducted only when both checks pass.
        var _currencyPairArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(_currencyPairArr)) {
            MyDebug.LogError(string.Format("Currency Not Enough To Upgrade Item: {0}",
                GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType)));
            return false;
        }
        if (ItemClassManager.m_pIns.IsMaxLevel(_itemType)) {
            MyDebug.LogError(GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType) + " has been Max Level!!");
            return false;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(_currencyPairArr);
        return true;
    }
    
    /// <summary>
    /// Uses the no-popup funds check and deducts nothing. Each true result increments
    /// CouldUpgradeItemNumbers, and nothing here resets that counter.
    /// </summary>
    public bool WhetherCouldUpgradeItem() {
        if (ItemClassManager.m_pIns.IsMaxLevel(CurItemType)) {
            CouldUpgradeObj.SetActive(false);
            return false;
        }
        var _currencyPairArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(CurItemType);
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(_currencyPairArr)) {
            CouldUpgradeObj.SetActive(false);
            return false;
        }
        CouldUpgradeObj.SetActive(true);
        Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers++;
        return true;
    }
}
