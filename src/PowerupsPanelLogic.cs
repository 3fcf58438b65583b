using UnityEngine;

/// <summary>
/// The shop panel: a tab of item upgrades, a tab exchanging candy (gems) for coins and a tab of
/// candy packs. It also counts the item upgrades the player can afford.
/// </summary>
public class PowerupsPanelLogic : BaseWin
{
    public static PowerupsPanelLogic m_pIns;

    /// <summary>The tab roots, indexed by OptionItem.</summary>
    public GameObject[] OptionItemObjs;
    public UpgradeItemInShop[] UpgradeItems;
    public GameObject AllHeroPackageObj;
    public ExchangeCoinSuccessTip ExchangeSuccessTip;

    /// <summary>The exchange tiers: candy paid and coins got.</summary>
    static readonly int[] exchangeGems = { 30, 60, 120, 200 };
    static readonly int[] exchangeCoins = { 10000, 25000, 55000, 98000 };

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow()
    {
        for (int i = 0; i < UpgradeItems.Length; i++)
        {
            UpgradeItems[i].Init();
        }
        CouldUpgradeItemNumber();
        RefreshShopPackage();
    }

    public void ShowOneOptionItem(OptionItem _item)
    {
        for (int i = 0; i < OptionItemObjs.Length; i++)
        {
            OptionItemObjs[i].SetActive(i == (int)_item);
        }
    }

    public void Invoke_ShowCandy() { ShowOneOptionItem(OptionItem.Candy); }
    public void Invoke_ShowGold() { ShowOneOptionItem(OptionItem.Gold); }
    public void Invoke_ShowProp() { ShowOneOptionItem(OptionItem.Prop); }

    /// <summary>Recounts the affordable item upgrades; the count announces each change.</summary>
    public void CouldUpgradeItemNumber()
    {
        Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers = 0;
        for (int i = 0; i < UpgradeItems.Length; i++)
        {
            UpgradeItems[i].WhetherCouldUpgradeItem();
        }
    }

    /// <summary>The all-hero pack is sold until every hero is unlocked.</summary>
    public void RefreshShopPackage()
    {
        AllHeroPackageObj.SetActive(!GameRunningData.m_pIns.IsAllHeroUnlcok());
    }

    bool exchange(int _index)
    {
        var cost = new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, exchangeGems[_index]);
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(cost))
        {
            return false;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(cost);
        GameRunningData.m_pIns.UpdateGold(exchangeCoins[_index]);
        return true;
    }

    /// <summary>Exchanges candy for the coins of tier _index and shows what was got.</summary>
    public void GemExchangeCoin(int _index)
    {
        if (exchange(_index))
        {
            ExchangeSuccessTip.ExchangeSuccess(_index, exchangeCoins[_index]);
        }
    }

    /// <summary>
    /// The exchange made while buying a hero or a suit; a coin-priced suit waiting for it is
    /// bought at once.
    /// </summary>
    public void GemExchangeCoin4SuitAbout(int _index)
    {
        if (exchange(_index) && SuitCharacterPanel.m_pInstance.BuySuitIAP)
        {
            SuitCharacterPanel.m_pInstance.BuySuitIAP = false;
            SuitCharacterPanel.m_pInstance.Invoke_BuyNewSuitBtn();
        }
    }

    public void Invoke_ExchangeCoin1() { GemExchangeCoin(0); }
    public void Invoke_ExchangeCoin2() { GemExchangeCoin(1); }
    public void Invoke_ExchangeCoin3() { GemExchangeCoin(2); }
    public void Invoke_ExchangeCoin4() { GemExchangeCoin(3); }

    public void Invoke_BuyCandy1() { PayManager.m_pIns.callPluginPurchase(PayType.Item9); }
    public void Invoke_BuyCandy2() { PayManager.m_pIns.callPluginPurchase(PayType.Item10); }
    public void Invoke_BuyCandy3() { PayManager.m_pIns.callPluginPurchase(PayType.Item11); }
    public void Invoke_BuyCandy4() { PayManager.m_pIns.callPluginPurchase(PayType.Item23); }

    public void Invoke_CloseExchangeSuccessPanel()
    {
        CouldUpgradeItemNumber();
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.ShowEffect();
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
