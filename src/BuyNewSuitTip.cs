/*
 * Shows a purchase popup for one suit, filling labels from a SuitInfo and the player's currency
 * map, then choosing between the "can pay" and "cannot pay" panels. When the player is short, it
 * works out the shortfall. It then asks SuitCharacterPanel and PopPackageLogic for the matching
 * top-up pack or gem-to-coin exchange, and writes the chosen pack index and the enoughToEx and
 * BuySuitIAP flags back onto the panel. The buy button is rebound on every show, so its one
 * handler matches the currency case just computed. Init must run before ShowBuyNewSuitPop, because
 * every path reads suitCharacterPanel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BuyNewSuitTip : MonoBehaviour
{

    public GameObject BuySuitCandyNotEnoughObj;
    public GameObject BuySuitCandyEnoughObj;

    public UILabel SuitTxt;
    public UISprite SuitIcon;
    public UILabel SuitSpecialEff;

    public UILabel CandyNum;

    public UILabel BuySuitNeedCandyToBuy;
    public UILabel BuySuitNeedMoney;

    public UISprite BuySuitCurrencyIcon;

    private SuitCharacterPanel suitCharacterPanel;
    public NGUIButton BuyButton;

    private bool needExchange = false;
    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
        // Registers this popup's currency icon in SuitPreviewLogic's shared icon list.
        SuitPreviewLogic.m_pIns.CurrencyIconLst.Add(BuySuitCurrencyIcon);
    }

    public void ShowBuyNewSuitPop(string _spriteName, string _roleName, SuitInfo _suitInfo, IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        int result = 0;
        CURRENCY_TYPE tempCurreny = CURRENCY_TYPE.GEM;

        SuitTxt.SetText(_roleName + "的" + _suitInfo.Name);
        SuitIcon.spriteName = _suitInfo.IconName;
        // The "X" placeholder in the effect text is replaced by the suit's ConfigValue, and "!" is
        // appended.
        SuitSpecialEff.SetText(_suitInfo.SpecialEffStr.Replace("X", _suitInfo.ConfigValue.ToString()) + "!");


        // Only the last CurrencyNeed entry survives this loop, so result and tempCurreny describe
        // a single currency; with an empty array they stay 0 and GEM.
        for (int i = 0; i < _suitInfo.CurrencyNeed.Length; i++)
        {
            result = (int)_suitInfo.CurrencyNeed[i].CurrencyValue;//需要的糖果
            tempCurreny = _suitInfo.CurrencyNeed[i].CurrencyType;
        }

        CandyNum.SetText(result);
        // result becomes the shortfall: a price of 120 with 50 held gives 70, and it is zero or
        // negative when the player already has enough.
        result -= (int)_currencyInfoMap[tempCurreny].CurrencyValue;
        if (ExMethod.IsCurrencyEnoughNoPop(_currencyInfoMap, _suitInfo.CurrencyNeed))
        {
            BuySuitCandyNotEnoughObj.SetActive(false);
            BuySuitCandyEnoughObj.SetActive(true);
        }
        else
        {
            BuySuitCandyNotEnoughObj.SetActive(true);
            BuySuitCandyEnoughObj.SetActive(false);
            int candyToGet = 0;
            int moneyNeed= 0;
            if (tempCurreny == CURRENCY_TYPE.GEM)
            {
                // Gem shortfall: GetSuitPay picks a pack from the shortfall and supplies the candy
                // it grants, its price and the pack index kept for the later purchase.
                candyToGet = suitCharacterPanel.GetSuitPay(result).CouldGetCandy;
                moneyNeed = suitCharacterPanel.GetSuitPay(result).NeedMoney;
                suitCharacterPanel.curBuyIndex2Suit = suitCharacterPanel.GetSuitPay(result).PayTypeNum;

                BuySuitNeedCandyToBuy.SetText("棒棒糖不足，是否购买" + candyToGet + "棒棒糖？");
                BuySuitCurrencyIcon.width = 27;
                BuySuitCurrencyIcon.height = 35;
                BuySuitNeedMoney.SetText("仅需￥" + moneyNeed + ".00");
            }
            else
            {

                // Coin shortfall: PopPackageLogic supplies the gems needed to exchange for the
                // missing coins and the coins that exchange yields.
                int needGemNum = PopPackageLogic.m_pIns.GetNeedGems(result);
                int couldGetExCoins = PopPackageLogic.m_pIns.GetExchangeCoins(result);
                BuySuitNeedCandyToBuy.SetText("金币不足，使用" + needGemNum + "棒棒糖兑换" + couldGetExCoins + "金币");
                BuySuitCurrencyIcon.width = 26;
                // tempNum is how many of those gems the player still lacks; 30 needed with 40 held
                // gives -10, so the exchange can go ahead directly and the price line is blanked.
                int tempNum = (int)needGemNum - (int)_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
                if (tempNum <= 0)
                {
                    BuySuitNeedMoney.SetText(string.Empty);
                    suitCharacterPanel.enoughToEx = true;
                }
                else
                {

                    int needMoney2Buy = suitCharacterPanel.GetSuitPay(tempNum).NeedMoney;
                    int couldGetCandy2Buy = suitCharacterPanel.GetSuitPay(tempNum).CouldGetCandy;
                    suitCharacterPanel.curBuyIndex2Suit = suitCharacterPanel.GetSuitPay(tempNum).PayTypeNum;
                    // The pack index is mirrored into PopPackageLogic as a PayType, so its
                    // purchase flow buys the same pack.
                    PopPackageLogic.m_pIns.curBuyIndex = (PayType)suitCharacterPanel.curBuyIndex2Suit;


                    BuySuitNeedMoney.SetText("花费" + needMoney2Buy + "元购买" + couldGetCandy2Buy + "棒棒糖？");
                    suitCharacterPanel.enoughToEx = false;
                }

                BuySuitCurrencyIcon.height = 28;
            }
        }

        // Must follow the branches above, since rebindOnClick reads the enoughToEx value they have
        // just set.
        rebindOnClick(tempCurreny);

        gameObject.SetActive(true);
    }

    private void rebindOnClick(CURRENCY_TYPE _currencyType)
    {
        // Clearing first keeps exactly one handler; without it each show would stack another
        // purchase callback on the button.
        BuyButton.onClick.Clear();
        if (_currencyType == CURRENCY_TYPE.GEM)
        {
            BuyButton.onClick.Add(new EventDelegate(this, "Invoke_BuyNewSuitBtn"));
        }
        else
        {
            // Both coin cases raise BuySuitIAP; Invoke_CloseBuyNewSuitPop lowers it again.
            if (suitCharacterPanel.enoughToEx)
            {
                suitCharacterPanel.BuySuitIAP = true;
                BuyButton.onClick.Add(new EventDelegate(this, "Invoke_GetExCoinEnough"));
            }
            else
            {
                suitCharacterPanel.BuySuitIAP = true;
                BuyButton.onClick.Add(new EventDelegate(this, "Invoke_GetExCoinNotEnough"));
            }
        }
    }

    private void Invoke_GetExCoinEnough()
    {
        PopPackageLogic.m_pIns.Invoke_GemExCoin4Suit();
        gameObject.SetActive(false);
    }
    private void Invoke_GetExCoinNotEnough()
    {
        // The flag is set before the call, so it is already visible when
        // Invoke_GetMoreCoinCandyYES runs.
        PopPackageLogic.m_pIns.NeedExchangeCoin = true;
        PopPackageLogic.m_pIns.Invoke_GetMoreCoinCandyYES();
        gameObject.SetActive(false);
    }

    public void Invoke_BuyNewSuitBtn()
    {
        suitCharacterPanel.Invoke_BuyNewSuitBtn();
        gameObject.SetActive(false);
    }

    public void Invoke_CloseBuyNewSuitPop()
    {
        suitCharacterPanel.BuySuitIAP = false;
        // When this popup was opened on the way into a game, closing it still applies the suit
        // change and starts the game.
        if (CharacterPanelLogic.m_pIns.ShowCurSuitBeforeStartGame)
        {
            SuitPreviewLogic.m_pIns.Invoke_ChangeSuitBtn();
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
        gameObject.SetActive(false);
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }
}
