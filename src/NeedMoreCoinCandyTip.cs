/*
 * Popup shown when the player lacks coins or candy. It offers a gem-for-coin exchange, an in-app
 * purchase sized to cover the shortfall, or a rewarded video ad. ShowNeedMoreCoinCandy picks the
 * layout, and logic chooses a shop item, storing its count and price here and its PayType in
 * PopPackageLogic.curBuyIndex. Buttons forward to PopPackageLogic. Every 20 frames Update re-reads
 * a stored cooldown end time for the ad that matches the last shown currency type, and that
 * cooldown blocks the ad button.
 */
using System;
using UnityEngine;
using Debug = MyDebug;

public class NeedMoreCoinCandyTip : MonoBehaviour
{
    #region obj
    public TweenScale NeedMoreCoinCandyTween;
    public GameObject[] CoinOrCandy;
    public GameObject DesObj;
    public UILabel NeedNumber;
    public UILabel text_Tips;
    public UILabel text_Money;
    public GameObject BuyGemIAPBtn;
    public GameObject AdvBton;
    #endregion
    #region 棒棒糖不够时的UI
    public GameObject GemExCoinDes_Obj;
    public GameObject GemExCoinBtn;
    public UILabel GemNum_Text;
    public UILabel CoinNum_Text;

    public Transform CandyNoButtonObj;

    public GameObject BuyGemIAPDes_Obj;
    public UILabel BuyGemNum_Text;
    public UILabel BuyGemPrice_Text;
    #endregion 棒棒糖不够时的UI

    private PopPackageLogic popPackageLogic;

    /// <summary>
    /// Set by logic and ShowNeedMoreCoinCandy. type also chooses the cooldown key and the ad id
    /// used by the countdown and the ad handler.
    /// </summary>
    private int costNum;
    private float costPrice;
    private CURRENCY_TYPE type;

    //adv data
    public UILabel Time1;
    public UILabel first1;
    public UILabel Second1;
    public UILabel AdvTimes1;
    /// <summary>
    /// Starts true, so ad clicks are ignored until the first countdown refresh finds no active
    /// cooldown.
    /// </summary>
    public Boolean CountDownIng1 = true;

    /// <summary>
    /// Must run before Show, ShowNeedMoreCoinCandy or any button handler, since all of them use
    /// popPackageLogic.
    /// </summary>
    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
    }

    public void Show(bool _state)
    {
        this.gameObject.SetActive(_state);
        if (_state)
        {
            NeedMoreCoinCandyTween.PlayForward();
        }
    }

    public void Invoke_GetMoreCoinCandyYES()
    {
        popPackageLogic.Invoke_GetMoreCoinCandyYES();
    }

    public void Invoke_GetMoreCoinCandyNO()
    {
        popPackageLogic.Invoke_GetMoreCoinCandyNO();
    }

    public void Invoke_GemExCoin()
    {
        popPackageLogic.Invoke_GemExCoin();
    }

    /// <summary>
    /// _curCost is used only for non-gold shortfalls, _needGems and _coinNum only for gold, and
    /// _beIn360Model is not read.
    /// </summary>
    public void ShowNeedMoreCoinCandy(CURRENCY_TYPE _type, int _curCost, int _needGems, int _coinNum,bool _beIn360Model)
    {
        // Starts from a layout with all purchase and exchange buttons hidden; the ad button shows
        // only when ADStrategy allows video.
        BuyGemIAPDes_Obj.SetActive(false);
        GemExCoinBtn.SetActive(false);
        BuyGemIAPBtn.SetActive(false);

        AdvBton.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
        type = _type;
        if (_type == CURRENCY_TYPE.GOLD)//金币不够
        {
            text_Tips.SetText("好可惜，金币不够了……");
            DesObj.SetActive(false);
            //金币ex
            GemExCoinDes_Obj.SetActive(true);

            int gemNum = _needGems;
            // Tells PopPackageLogic that this shortfall is handled by exchanging gems for coins.
            popPackageLogic.NeedExchangeCoin = true;

            CurrencyTypeValuePair[] arr = new CurrencyTypeValuePair[]{
                new CurrencyTypeValuePair(CURRENCY_TYPE.GEM,gemNum) 
            };
            // If the player already holds the gems needed, the exchange button is offered at the
            // upper button row.
            if (arr.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap))
            {
                GemNum_Text.SetText(gemNum);
                CoinNum_Text.SetText(_coinNum);
                BuyGemIAPBtn.SetActive(false);
                GemExCoinBtn.SetActive(true);
                AdvBton.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());

                BuyGemIAPDes_Obj.SetActive(false);

                GemExCoinBtn.transform.localPosition = new Vector3(GemExCoinBtn.transform.localPosition.x,-67.7f,0);
                AdvBton.transform.localPosition = new Vector3(AdvBton.transform.localPosition.x, -67.7f, 0);
            }
            else
            {
                GemNum_Text.SetText(gemNum);//做显示用的
                // Otherwise only the missing gems are bought. With 30 needed and 12 held, 18 goes
                // to logic, while the label still shows 30.
                gemNum -= (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;

                logic(gemNum, PayType.Item9, PayType.Item11, _type);//已经设置购买值
                CoinNum_Text.SetText(_coinNum);

                BuyGemIAPDes_Obj.SetActive(true);
                BuyGemNum_Text.SetText("棒棒糖不足，是否购买" + costNum + "棒棒糖？");
                BuyGemPrice_Text.SetText("仅需￥" + costPrice.ToString("f2"));

                GemExCoinBtn.SetActive(false);
                BuyGemIAPBtn.SetActive(true);
                AdvBton.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
                // The purchase layout moves both buttons down to -181 to leave room for the
                // purchase description.
                BuyGemIAPBtn.transform.localPosition = new Vector3(BuyGemIAPBtn.transform.localPosition.x, -181f, 0);
                AdvBton.transform.localPosition = new Vector3(AdvBton.transform.localPosition.x, -181f, 0);
            }
            this.gameObject.SetActive(true);
            NeedMoreCoinCandyTween.PlayForward();

            // Returning here keeps the candy layout below from overriding the gold layout.
            return;
        }
        //开启按钮对其按花钱买物品
        BuyGemIAPBtn.SetActive(true);

        BuyGemIAPBtn.transform.localPosition = new Vector3(BuyGemIAPBtn.transform.localPosition.x, -67.7f, 0);
        DesObj.SetActive(true);
        GemExCoinDes_Obj.SetActive(false);

        // For candy, the whole cost is passed to logic, not a shortfall.
        logic(_curCost, PayType.Item9, PayType.Item11, _type);

        // Index 1 of CoinOrCandy is the candy display and index 0 is hidden.
        CoinOrCandy[0].SetActive(false);
        CoinOrCandy[1].SetActive(true);
        text_Tips.SetText("好可惜，棒棒糖不够了……");

        GemExCoinBtn.transform.localPosition = new Vector3(GemExCoinBtn.transform.localPosition.x, -67.7f, 0);
        AdvBton.transform.localPosition = new Vector3(AdvBton.transform.localPosition.x, -67.7f, 0);
        text_Money.SetText("￥" + costPrice.ToString("f2"));
        NeedNumber.SetText(costNum);
        this.gameObject.SetActive(true);
        NeedMoreCoinCandyTween.PlayForward();
    }

    /// <summary>
    /// Walks the PayType values from _dwonLimit to _upperLimit inclusive and takes the first shop
    /// item whose Value is at least _curCost. For a cost of 18, Item9 is skipped if its Value is
    /// below 18, and Item10 is taken if its Value is 18 or more.
    /// </summary>
    private void logic(int _curCost, PayType _dwonLimit, PayType _upperLimit, CURRENCY_TYPE _type)
    {
        int index = (int)_dwonLimit;
        for (; index <= (int)_upperLimit; ++index)
        {
            if (_curCost <= PayManager.m_pIns.ShopItemMap[(PayType)index].Value)
            {
                break;
            }
        }
        PayType curBuyIndexTemp;
        // When no item in the range is large enough, the loop ends past _upperLimit and a fixed
        // fallback is used: Item16 for gold, Item17 otherwise.
        if (index > (int)_upperLimit)
        {
            curBuyIndexTemp = (_type == CURRENCY_TYPE.GOLD) ? PayType.Item16 : PayType.Item17;
        }
        else
        {
            curBuyIndexTemp = (PayType)index;
        }
        costNum = PayManager.m_pIns.ShopItemMap[curBuyIndexTemp].Value;
        popPackageLogic.curBuyIndex = curBuyIndexTemp;
        // The price is read from payInfo at the PayType's integer value, so that array must line
        // up with the enum.
        costPrice = (float)ALBERIXManager.sharedInstance.payInfo[(int)curBuyIndexTemp].cash;
    }

    /// <summary>
    /// Re-checks ad availability whenever the popup becomes active.
    /// </summary>
    void OnEnable()
    {
        AdvBton.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
    }

    void Update()
    {
        // Refreshes only on every 20th frame rather than every frame.
        if (Time.frameCount % 20 == 0)
        {
            RefeshAdvCountDown();
        }
    }

    void RefeshAdvCountDown()
    {
        var strEndTime = string.Empty;
        if (type == CURRENCY_TYPE.GOLD)
        {
            // The cooldown end time is stored as a string under a key that depends on the currency
            // type; an empty string means no cooldown was recorded.
            strEndTime = LocalInfoLogic.m_pIns.GetString("Gold1000_CD_EndTime", string.Empty);
        }
        else
        {
            strEndTime = LocalInfoLogic.m_pIns.GetString("Gem5_CD_EndTime", string.Empty);
        }

        if (!(strEndTime.Equals(string.Empty)))
        {
            System.DateTime cur = System.DateTime.Now;
            // DateTime.Parse uses the current culture and throws if the stored text is not a valid
            // date.
            System.DateTime endTime = System.DateTime.Parse(strEndTime);

            if (endTime > cur)
            {
                CountDownIng1 = true;
                Time1.gameObject.SetActive(true);
                AdvTimes1.gameObject.SetActive(false);

                // While the cooldown runs, the remaining time is written into the three time
                // labels and ad clicks stay blocked.
                endTime.Subtract(cur).SetTimeStr(ref Time1,ref first1,ref Second1);
            }
            else
            {
                CountDownIng1 = false;
                Time1.gameObject.SetActive(false);
                AdvTimes1.gameObject.SetActive(true);
                // With no cooldown, the ad-count label replaces the timer and shows the text
                // ALBERIXManager returns for this currency's ad.
                RefeshAdvTimeAndMax();
            }
        }
        else
        {
            CountDownIng1 = false;
            Time1.gameObject.SetActive(false);
            AdvTimes1.gameObject.SetActive(true);
            RefeshAdvTimeAndMax();
        }
    }

    void RefeshAdvTimeAndMax()
    {
        if (type == CURRENCY_TYPE.GOLD)
        {
            AdvTimes1.text = ALBERIXManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGold1000);
        }
        else
        {
            AdvTimes1.text = ALBERIXManager.sharedInstance.GetAdvTimeAndMax(IncentiveVideoAdvId.AdvGem5);
        }
    }

    /// <summary>
    /// Does nothing while a countdown is running; otherwise it asks for the coin ad or the candy ad
    /// based on the last shown currency type.
    /// </summary>
    public void Invoke_GetMoreCoinCandyAdv()
    {
        if (!CountDownIng1)
        {
            if (type == CURRENCY_TYPE.GOLD)
            {
                popPackageLogic.Invoke_GetMoreCoinCandyAdv(IncentiveVideoAdvId.AdvGold1000);
            }
            else
            {
                popPackageLogic.Invoke_GetMoreCoinCandyAdv(IncentiveVideoAdvId.AdvGem5);
            }
        }

    }
}
