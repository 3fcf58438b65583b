/*
 * Runs in-app purchases and rewarded video ads from one object that persists across scene loads.
 * Awake creates a pay channel (a PayBase subclass) chosen by payChannel. BuyItemTrigger records
 * the pending item index and callbacks, then either fakes a result in debug mode or passes the
 * item to the channel's Buy. The plugin reports back through SMSPurchaseResult, which, like
 * PurchaseSuccess and PurchaseFailed, ends in PurchaseResultProc; that method fires the callbacks,
 * the static events and any restore callback, then clears the pending state. Rewarded videos work
 * the same way: the requested id waits in AdvIndex until SMSInVideoAdvResult grants the reward,
 * and the daily per-type counts live in LocalInfoLogic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using bralarix;
using LitJson;

/// <summary>
///  国内IAPManager
/// </summary>
public class ALBERIXManager : ALBERIXManagerBase
{
    /// <summary>
    /// Set in Awake, so whichever instance wakes last replaces it.
    /// </summary>
    public static ALBERIXManager sharedInstance;

    public PAY_CHANNEL payChannel;
    public bool debugMode;
    public bool debugIsFailed;
    public DB_ENV dbEnv;
    public bool clearData;

    public static event EventResultWithPayItem OnCannotPay;

    public static event EventResultWithPayItem OnBillingStart;

    public static event EventResultWithPayItemResult OnBillingFinished;

    public static event EventResultNoParam OnBillingTimeOut;

    public static event EventResult OnRestoreFinished;


    /// <summary>
    /// Static map from product id to callback, shared by all instances. The first callback added
    /// for an id is kept and later adds for that id are ignored. Only ClearRestoreCallback empties
    /// it.
    /// </summary>
    private static Dictionary<string, EventResultWithPayItem> restoreCallBackDict;

   

    /// <summary>
    /// Per-purchase callbacks set by BuyItemTrigger and cleared by PurchaseResultProc, so each
    /// fires at most once per purchase.
    /// </summary>
    private EventResultWithPayItem successCallBack;
    private EventResultWithPayItem failedCallBack;
    /// <summary>
    /// Handed to the plugin with the object name in InitSMSPayChannel, so it must stay equal to the
    /// name of the SMSPurchaseResult method.
    /// </summary>
    private String smsCallResultMethodName = "SMSPurchaseResult";

    /// <summary>
    /// The pay information, record every channel's base data.
    /// </summary>
    public PayBase payInfo;

    /// <summary>
    /// True while a replenished order is being handled. BuyItemTrigger then skips the channel Buy,
    /// and PurchaseResultProc resets the flag and hides the VIP info panel.
    /// </summary>
    public bool isReplenishi = false;

    /// <summary>
    /// Index of the item being bought, or -1 when none is pending. Update counts time only while it
    /// is set, and payInfo's int indexer turns it back into an item.
    /// </summary>
    private int currentPurchaseIndex = -1;
    private float currentBuyTime;

    private bool initflag;

    /// <summary>
    /// 手机类型
    /// </summary>
    public int MobileType = 1;

    void Awake()
    {
        sharedInstance = this;
        DontDestroyOnLoad(this.gameObject);
        // Wipes every PlayerPrefs key before Init runs, so all stored counters start again from
        // their defaults.
        if (clearData)
        {
            PlayerPrefs.DeleteAll();
        }
        Init();
    }

    void Init()
    {
        Debug.Log("初始化各个渠道类信息");
        // Only the Google channel has its own setup. Every other value goes through
        // InitSMSPayChannel.
        if (payChannel == PAY_CHANNEL.PC_GOOGLE)
        {
            InitGooglePayChannel();
        }
        else
        {
            InitSMSPayChannel();
        }
    }


    /// <summary>
    /// 商品查询
    /// </summary>
    public void QueryInventory()
    {
        if (payInfo != null)
        {
            payInfo.QueryInventory();
        }
        else
        {
            print(this.gameObject.name + ">>>>> payInfo is null!");
        }
    }



    #region 商品购买

    public void SetBillingSupported(bool _support)
    {
        payInfo.billingSupported = _support;
    }

    /// <summary>
    ///  初始化Android接口
    /// </summary>
    public override void InitSMSPayChannel()
    {
        switch (payChannel)
        {
            case PAY_CHANNEL.PC_THREENET:
                payInfo = new PayThreeNet();
                break;
            case PAY_CHANNEL.PC_APPLE:
                payInfo = new PayApple();
                break;
            // Unlisted channels leave payInfo null, so later calls only log or report failure.
            default:
                break;
        }
        if (payInfo != null)
        {
            // The plugin gets this object's name and the callback method name for sending results
            // back. Billing is then marked as supported without asking the channel.
            payInfo.InitPlugin(this.gameObject.name, smsCallResultMethodName);
            SetBillingSupported(true);
        }
    }

    public override void InitApplePayChannel()
    {
    }

    /// <summary>
    /// 返回渠道名
    /// </summary>
    /// <returns></returns>
    public string GetChannelName()
    {
        return payInfo.channelName;
    }

    public void Restore()
    {
    }

    public void RestoreResult(Boolean _isSuccess)
    {
        // Ending the restore also clears any pending purchase, which stops the Update timeout.
        currentPurchaseIndex = -1;
        Debug.Log("RestoreResult>>>>>>>>>>>>" + _isSuccess + ", " + Time.time);
        OptionPanelLogic.m_pIns.OnRestoreFinished(_isSuccess);
    }

    public void AddRestoreProductCallback(String productId, EventResultWithPayItem callback)
    {
        // An empty id or a null callback is rejected with only a log message.
        if (productId == string.Empty || callback == null)
        {
            Debug.Log("AddRestoreProductCallback:productId or callback is null.");
            return;
        }

        if (restoreCallBackDict == null)
        {
            restoreCallBackDict = new Dictionary<string, EventResultWithPayItem>();
        }

        if (!restoreCallBackDict.ContainsKey(productId))
        {
            restoreCallBackDict.Add(productId, callback);
            Debug.Log("Add Restore Product Callback :" + productId);
        }
    }

    public void ClearRestoreCallback()
    {
        if (restoreCallBackDict != null)
        {
            restoreCallBackDict.Clear();
            restoreCallBackDict = null;
        }
    }

    public void SMSPurchaseResult(string result)
    {
        Debug.Log("Unity PurchaseResult:" + result + ",currentPurchaseIndex:"+ currentPurchaseIndex);
        // Expected format is ';'-separated fields: the first starts with SUCCESS on success, the
        // third is the integer item index, and an optional fourth is the order id. A trailing
        // "Replenish" marks a replenished order. For example, "SUCCESS;a;3;ord1" gives index 3 and
        // order id ord1.
        if (payInfo == null || result == null || result == string.Empty)
        {
            Debug.Log("SMSPurchaseResult  payInfo is null.");
            PurchaseResultProc(false, null);
            return;
        }
        // Needs at least three fields with an integer in the third. Otherwise the array index or
        // Int32.Parse throws before any callback runs.
        currentPurchaseIndex= Int32.Parse(result.Split(';')[2]);
        if (result.EndsWith("Replenish"))
        {
            Debug.Log("SMSPurchaseResult   补单");
            isReplenishi = true;
            // The parsed index is cast to PayType and sent to PayManager with no callbacks, then
            // handling continues below.
            PayManager.m_pIns.callPluginPurchase((PayType)Enum.ToObject(typeof(PayType), currentPurchaseIndex), null, null);
        }
        // Results that are not SUCCESS go to the channel's CollectInfoForPayment; the base version
        // only logs an error.
        if (!result.StartsWith("SUCCESS"))
        {
            payInfo.CollectInfoForPayment(result);

        }
        else
        {
            IAPSuccess(result);
        }

        // The item is found by the parsed index. If no item has that index, PurchaseResultProc
        // takes its null-product branch.
        PurchaseResultProc(result.StartsWith("SUCCESS"), payInfo[currentPurchaseIndex]);
    }

    public void IAPSuccess(string result, Boolean isDebugPay = false)
    {
        Debug.Log("IAPSuccess result:" + result);
        string orderid = string.Empty;
        string[] temprr = result.Split(';');
        // The order id is the fourth field when the result has one.
        if (result != null && !string.IsNullOrEmpty(result) && temprr.Length >= 4)
        {
            orderid = result.Split(';')[3];
        }
        // With no order id in the result, one is built from the pending item's id.
        if (orderid == null || string.IsNullOrEmpty(orderid))
        {
            orderid = getDefaultOrderId(payInfo[currentPurchaseIndex].id.ToString(), isDebugPay);
        }

        // Cash is scaled by 100 and sent as text, so cash 6 is sent as "600", together with the
        // item id.
        PGCollectClient.Instance.IAPSuccess(orderid, (payInfo[currentPurchaseIndex].cash * 100d).ToString(), payInfo[currentPurchaseIndex].id);
    }

    public string getDefaultOrderId(string pid, Boolean isDebugPay = false)
    {
        // Layout is a 14-digit local timestamp, three random digits from 100 to 998 (Next(899)
        // returns 0 to 898), the item id, then "_debug" or "_android". For pid "5" it might be the
        // timestamp followed by "4175_android".
        string datetime = DateTime.Now.ToString("yyyyMMddHHmmss");
        var rd = new System.Random();
        string rd10 = (rd.Next(899) + 100).ToString();
        string orderid = datetime + rd10 + pid;
        if (isDebugPay)
            orderid += "_debug";
        else
            orderid += "_android";
        return orderid;
    }


    public void CancelBuy()
    {
        // Clears only the pending index. The stored callbacks stay until the next
        // PurchaseResultProc.
        currentPurchaseIndex = -1;
    }

    public bool canMakePayments(PayItem product)
    {
        // Debug mode allows every purchase and never raises OnCannotPay.
        if (debugMode)
        {
            return true;
        }

        bool canPayment = false;
        if (payInfo != null)
        {
            canPayment = payInfo.canMakePayments();
        }
        else
        {
            UnityEngine.Debug.Log("payInfo is null    ++++++++++++++++++++++++++++++++++++");
        }

        // OnCannotPay fires for every refusal, including when payInfo is null.
        if (!canPayment && OnCannotPay != null)
        {
            OnCannotPay(product);
        }
        return canPayment;
    }

    private string currentDayStr = string.Empty;
    private DateTime thisLoginDate;
    public int AdvIndex;

    private void OnEnable()
    {
        // Paired with OnDisable, so the handler runs only while this object is enabled and is not
        // left attached to the static event.
        ServerTime.OnGetServerTimeSuccess += HandleOnGetServerTimeSuccess;
    }

    private void OnDisable()
    {
        ServerTime.OnGetServerTimeSuccess -= HandleOnGetServerTimeSuccess;
    }

    public void HandleOnGetServerTimeSuccess(string[] strs)
    {
        // strs[0] is the server date text. If TryParse fails, thisLoginDate stays at the default
        // (year 1, January 1), so IsNewDay works with 10101.
        currentDayStr = strs[0];

        thisLoginDate = default(DateTime);
        DateTime.TryParse(strs[0], out thisLoginDate);
        Debug.LogError("HandleOnGetServerTimeSuccess:" + currentDayStr);
        // On a new day, both daily ad counters go back to zero and both countdown flags are
        // raised.
        if (IsNewDay())
        {
            Debug.LogError("IsNewDay clear adv time");
            LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", 0);
            LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", 0);
            InitPanelLogic.m_pIns.CountDownIng1 = true;
            InitPanelLogic.m_pIns.CountDownIng2 = true;
        }
    }

    public bool IsNewDay()
    {
        // IsNewDay also stores today's value, so it returns true only once per date and a second
        // call on the same date returns false. The -1 default makes the very first call true.
        int advloginDays = LocalInfoLogic.m_pIns.GetInt("advloginDays", -1);
        // The whole date is kept, so the same day of another month is a new day too.
        int today = thisLoginDate.Year * 10000 + thisLoginDate.Month * 100 + thisLoginDate.Day;
        if (advloginDays != today)
        {
            LocalInfoLogic.m_pIns.SetInt("advloginDays", today);
            return true;
        }
        return false;
    }

    void Update()
    {
        // Time is counted only while a purchase is pending.
        if (currentPurchaseIndex != -1)
        {
            currentBuyTime += Time.deltaTime;
            //超时10分钟
            if (currentBuyTime >= 10 * 60.0F)
            {
                // After 600 seconds OnBillingTimeOut fires and the counter restarts, so it fires
                // again every 600 seconds while the index stays set. The pending purchase itself
                // is not cleared here.
                if (OnBillingTimeOut != null)
                {
                    OnBillingTimeOut();
                }
                currentBuyTime = 0.0F;
            }
        }
    }

    public void BuyItemTrigger(int typeIndex,  EventResultWithPayItem success = null, EventResultWithPayItem failed = null)
    {
        Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex);
        // Each early exit calls failed(null) directly. The pending state and the static events are
        // left untouched.
        if (payInfo == null)
        {
            Debug.Log("payInfo is null");
            if (failed != null)
            {
                failed(null);
            }
            return;
        }
        // Looks the item up by its index field, not by its position in the list.
        PayItem product = payInfo[typeIndex];
        if (product == null)
        {
            Debug.Log("BuyItemTrigger: typeIndex=" + typeIndex + ", product is null.");
            if (failed != null)
            {
                failed(null);
            }
            return;
        }

        if (!canMakePayments(product))
        {
            Debug.Log("BuyItemTrigger : can't payment!");
            if (failed != null)
            {
                failed(null);
            }
            return;
        }

        // A new order id is made here, and PurchaseResultProc clears it again once the result
        // arrives.
        product.CreateOrderID();
        currentPurchaseIndex = typeIndex;
        successCallBack = success;
        failedCallBack = failed;

        if (OnBillingStart != null)
        {
            OnBillingStart(product);
        }


        // In debug mode the result is synchronous, so the callbacks fire before BuyItemTrigger
        // returns.
        if (debugMode)
        {
            if (debugIsFailed)
            {
                PurchaseResultProc(false, product);
            }
            else
            {
                PurchaseResultProc(true, product);
            }
        }
        else
        {
            // For a replenished order no Buy is sent; the result comes from the replenish path in
            // SMSPurchaseResult.
            if (isReplenishi)
            {
                Debug.Log("补单!");
            }
            else
            {
                payInfo.Buy(product);
            }
        }
    }

    public void QueryOrder()
    {
        payInfo.QueryOrder();
    }


    public void PurchaseSuccess(string productId)
    {
        // This path matches the product by its id string rather than by the pending index.
        if (productId == string.Empty || payInfo == null)
        {
            Debug.Log("PurchaseSuccess productId:" + productId + ", payInfo:" + payInfo);
            PurchaseResultProc(false, null);
            return;
        }

        PayItem product = null;
        // product is reset to null after each miss, so after the loop a non-null value means a
        // match was found.
        for (int i = 0; i < payInfo.itemList.Count; i++)
        {
            product = payInfo.itemList[i];
            if (product != null && product.id != string.Empty && product.id.Equals(productId))
            {
                break;
            }
            product = null;
        }

        if (product != null)
        {
            PurchaseResultProc(true, product);
        }
        else
        {
            // With no match, the result falls back to PurchaseFailed, which uses the pending
            // index.
            PurchaseFailed();
        }
    }

    public void PurchaseFailed()
    {
        if (payInfo == null)
        {
            Debug.Log("PurchaseFailed  payInfo is null.");
            PurchaseResultProc(false, null);
            return;
        }
        // If no item has currentPurchaseIndex as its index, the null branch of PurchaseResultProc
        // runs.
        PayItem product = payInfo[currentPurchaseIndex];
        Debug.Log("PurchaseFailed: currentPurchaseIndex:" + currentPurchaseIndex);
        PurchaseResultProc(false, product);
    }


    public void PurchaseResultProc(bool result, PayItem product)
    {
        if (product != null)
        {
            Debug.Log("Unity PurchaseResult:" + result + ",product:" + product.id);
            // The per-purchase callbacks fire only when both were supplied. If only one was given,
            // neither fires.
            if (successCallBack != null && failedCallBack != null)
            {
                if (result)
                {
                    successCallBack(product);
                }
                else
                {
                    failedCallBack(product);
                }
            }

            if (OnBillingFinished != null)
            {
                OnBillingFinished(product, result);
            }

            // Restore callbacks fire on success and on failure alike, and they stay registered
            // afterwards.
            if (restoreCallBackDict != null && restoreCallBackDict.ContainsKey(product.id))
            {
                Debug.Log(">>>>>>PurchaseResultProc restoreCallBackDict:" + result + ",product:" + product.id);
                EventResultWithPayItem theEvent = restoreCallBackDict[product.id];
                if (theEvent != null)
                {
                    theEvent(product);
                }
            }

            // Clearing the order id means the next BuyItemTrigger has to create a fresh one.
            product.orderId = string.Empty;
        }
        else
        {
            // With no product, only the failure callback gets null; no static event fires.
            if (failedCallBack != null)
            {
                failedCallBack(null);
            }
            Debug.Log("Unity PurchaseResult:" + result + ",product is null!");
        }
        // The pending state is reset on every branch, which also stops the Update timeout.
        currentPurchaseIndex = -1;
        successCallBack = null;
        failedCallBack = null;

        if (isReplenishi)
        {
            isReplenishi = false;
            if (PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.activeSelf)
            {
                PopPackageLogic.m_pIns.VipLevelInfpLittlePanel.SetActive(false);
            }
        }

    }

    public void AdEvent(string results)
    {
        PGCollectClient.Instance.AdEvent(results);
    }

    public void GetRealName()
    {
        // Calls a Java method on the current Android object, passing GameUIController.realName.
        // Any exception is swallowed.
        try
        {
            if (Singleton<AndroidManager>.Instance.CurAndroidObj.Content != null)
            {
                Singleton<AndroidManager>.Instance.CurAndroidObj.Content.Call("huaweiLogin", GameUIController.realName);
            }
        }
        catch
        {

        }
    }
    #endregion

    #region 激励视频


    /// <summary>
    ///  激进视频入口
    /// </summary>
    public void DistributeIncentiveVideoAdv(int id)
    {
        // No ad starts during the tutorial or a revive, and AdvIndex is left unchanged.
        if(GameUIController.m_pIns.IsTutorialRevive)
        {
            Debug.LogError("--------IsTutorial Enable or Revive");
            return;
        }

        // Kept until SMSInVideoAdvResult uses it to choose the reward. A later request overwrites
        // it.
        AdvIndex = id;
        switch (id)
        {
            // Gold and gem ads pass a daily limit check first; every other id is shown directly.
            case (int)IncentiveVideoAdvId.AdvGold1000:
                InVideoAdvForGold1000();
                break;
            case (int)IncentiveVideoAdvId.AdvGem5:
                InVideoAdvForGem5();
                break;
            default:
                SMSJavaVideoAdvStart();
                break;
        }
    }
     
    private void SMSJavaVideoAdvStart()
    {
        Singleton<ADStrategy>.Instance.Invoke_ShowIncentiveVideoAdv();
    }

    private int allVideoAdvSuccessTime;

    /// <summary>
    /// The getter reads the stored value again on every call, so the field is only a cache.
    /// </summary>
    public int AllVideoAdvSuccessTime
    {
        get
        {
            allVideoAdvSuccessTime = LocalInfoLogic.m_pIns.GetInt("AllVideoAdvSuccessTime", 0);
            return allVideoAdvSuccessTime;
        }
        set
        {
            allVideoAdvSuccessTime = value;
            LocalInfoLogic.m_pIns.SetInt("AllVideoAdvSuccessTime", allVideoAdvSuccessTime);
        }
    }

   

    /// <summary>
    /// Daily cap on gold ads. InVideoAdvForGold1000Success and GetAdvTimeAndMax use it as well.
    /// </summary>
    private int Gold1000timeMAX = 10;

    public void InVideoAdvForGold1000()
    {
        int Gold1000AdvTime = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0);
        // A negative count is treated as used up. Instead of the ad, the timesNoUI panel is shown.
        if (Gold1000AdvTime < 0 || Gold1000AdvTime >= Gold1000timeMAX)
        {
            Debug.Log("当前金币次数已经用完");
            InitPanelLogic.m_pIns.timesNoUI.SetActive(true);
            return;
        }
        SMSJavaVideoAdvStart();
    }

    private int Gem5timeMAX = 10;

    public void InVideoAdvForGem5()
    {
        int Gem5AdvTime = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0);
        if (Gem5AdvTime < 0 || Gem5AdvTime >= Gem5timeMAX)
        {
            Debug.Log("当前棒棒糖次数已经用完");
            InitPanelLogic.m_pIns.timesNoUI.SetActive(true);
            return;
        }
        SMSJavaVideoAdvStart();
    }

    public void SMSInVideoAdvResult(string advresult)
    {
        if (advresult == null || advresult == string.Empty)
        {
            Debug.Log("SMSInVideoAdv Result is null.");
            return;
        }
        // SUCCESS grants the reward for the stored AdvIndex. StartVideoAdv with AdvIndex 11 calls
        // MainPanelLogic.Invoke_Return. Anything else is only logged.
        if (advresult.StartsWith("SUCCESS"))
        {
            DistributeIncentiveVideoAdvSuccess(AdvIndex);
        }
        else
        if (advresult.StartsWith("StartVideoAdv") && AdvIndex == 11)
        {
            MainPanelLogic.m_pIns.Invoke_Return();
        }
        else
        {
            IncentiveVideoError();
        }
    }
    private void IncentiveVideoError()
    {
        Debug.LogError("IncentiveVideoError");
    }

    /// <summary>
    /// 激进视频请求成功
    /// </summary>
    /// <param name="id">请求</param>
    public void DistributeIncentiveVideoAdvSuccess(int id)
    {
        // Each id is sent to the panel that owns its reward. Unknown ids grant nothing, but they
        // are still counted below.
        switch (id)
        {
            case (int)IncentiveVideoAdvId.AdvGold1000:
                InVideoAdvForGold1000Success();
                break;
            case (int)IncentiveVideoAdvId.AdvGem5:
                InVideoAdvForGem5Success();
                break;
            case (int)IncentiveVideoAdvId.AdvRandomMagicBox:
                MagicBoxManager.m_pIns.RandomMB();
                break;
            case (int)IncentiveVideoAdvId.AdvCollectTodayAward:
                DailyLogPanel.m_pIns.DoubleTodayAward();
                break;
            case (int)IncentiveVideoAdvId.AdvItemBeginPanelDashRefresh:
                ItemBeginPanelLogic.m_pIns.Invoke_BuyIBDashVideoSuccess();
                break;
            case (int)IncentiveVideoAdvId.AdvItemBeginPanelMoreHPRefresh:
                ItemBeginPanelLogic.m_pIns.Invoke_BuyIBMoreHPVideoSuccess();
                break;
            case (int)IncentiveVideoAdvId.AdvItemBeginPanelPlaneRefreh:
                ItemBeginPanelLogic.m_pIns.Invoke_BuyIBPlaneVideoSuccess();
                break;
            case (int)IncentiveVideoAdvId.AdvNewPlayer:
                NewPlayerPackageTip.intence.ShowVideoInvoke();
                break;
            case (int)IncentiveVideoAdvId.AdvQuestionStart:
                QuestionPanelLogic.m_pIns.StartAnswer();
                break;
            case (int)IncentiveVideoAdvId.AdvBeginResurrect:
                MainPanelLogic.m_pIns.Invoke_ResurrectYesGoOn();
                break;
            default:
                break;
        }
        // Every success, including unknown ids, adds one to the stored total.
        AllVideoAdvSuccessTime = AllVideoAdvSuccessTime + 1;
    }
    public int GetAdvTime(IncentiveVideoAdvId id)
    {
        // Only the gold and gem ads have stored counts; every other id returns 0.
        int code = 0;
        switch (id)
        {
            case IncentiveVideoAdvId.AdvGold1000:
                code = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0);
                break;
            case IncentiveVideoAdvId.AdvGem5:
                code = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0);
                break;
            default:
                break;
        }
        return code;
    }


    /// <summary>
    /// Cooldown in seconds after each gold or gem ad.
    /// </summary>
    private int lengqueTime = 10;
    private void InVideoAdvForGold1000Success()
    {
        int Gold1000AdvTime = LocalInfoLogic.m_pIns.GetInt("Gold1000AdvTime", 0);
        // The count goes up before the 1000 gold is granted.
        LocalInfoLogic.m_pIns.SetInt("Gold1000AdvTime", Gold1000AdvTime + 1);
        Debug.LogError("InVideoAdvForGold1000Success:" + (Gold1000AdvTime + 1));

        PopPackageLogic.m_pIns.ShowSuccessInVideoAdv(CURRENCY_TYPE.GOLD, 1000, 1);
        GameRunningData.m_pIns.UpdateGold(1000);

        // The cooldown end is stored as DateTime.ToString text. It is stored empty once the cap is
        // reached; for example, a count of 9 becomes 10, which is not below 10.
        if (Gold1000AdvTime + 1 < Gold1000timeMAX)
        {
            DateTime now = DateTime.Now;
            DateTime sendTime = now.AddSeconds(lengqueTime);
            LocalInfoLogic.m_pIns.SetString("Gold1000_CD_EndTime", sendTime.ToString());
        }
        else
        {
            LocalInfoLogic.m_pIns.SetString("Gold1000_CD_EndTime", string.Empty);
        }
        InitPanelLogic.m_pIns.CountDownIng1 = true;
    }

    private void InVideoAdvForGem5Success()
    {
        int Gem5AdvTime = LocalInfoLogic.m_pIns.GetInt("Gem5AdvTime", 0);
        LocalInfoLogic.m_pIns.SetInt("Gem5AdvTime", Gem5AdvTime + 1);
        Debug.LogError("InVideoAdvForGem5Success:" + (Gem5AdvTime + 1));

        PopPackageLogic.m_pIns.ShowSuccessInVideoAdv(CURRENCY_TYPE.GEM, 5, 1);
        GameRunningData.m_pIns.UpdateGem(5);

        if (Gem5AdvTime + 1 < Gem5timeMAX)
        {
            DateTime now = DateTime.Now;
            DateTime sendTime = now.AddSeconds(lengqueTime);
            LocalInfoLogic.m_pIns.SetString("Gem5_CD_EndTime", sendTime.ToString());
        }
        else
        {
            LocalInfoLogic.m_pIns.SetString("Gem5_CD_EndTime", string.Empty);
        }
        InitPanelLogic.m_pIns.CountDownIng2 = true;
    }


    public string GetAdvTimeAndMax(IncentiveVideoAdvId id)
    {
        int code = GetAdvTime(id);
        // Ids other than gold and gem get "0/0", written without spaces.
        string advTimeMax = "0/0";
        switch (id)
        {
            case IncentiveVideoAdvId.AdvGold1000:
                // The used count is clamped so the remaining number never goes negative: 3 used
                // gives "7 / 10", and 12 used gives "0 / 10".
                if (Gold1000timeMAX < code)
                {
                    code = Gold1000timeMAX;
                }
                advTimeMax = (Gold1000timeMAX - code) + " / " + Gold1000timeMAX;
                break;
            case IncentiveVideoAdvId.AdvGem5:
                if (Gem5timeMAX < code)
                {
                    code = Gem5timeMAX;
                }
                advTimeMax = (Gem5timeMAX - code) + " / " + Gem5timeMAX;
                break;
            default:
                break;
        }
        return advTimeMax;
    }
    #endregion
}
/// <summary>
/// Base class for a pay channel: it holds the item list and the support flag, and its virtual hooks
/// do nothing until overridden. The constructor calls the virtual InitData, so a derived override
/// runs before the derived constructor body. Subclasses must fill itemList there, because the base
/// InitData leaves it null.
/// </summary>
public class PayBase
{
    public List<PayItem> itemList;

    public bool billingSupported;

    public string channelName = "UnKnown";
    public PayBase()
    {
        InitData();
    }
    /// <summary>
    /// Both indexers search the list in order and return the first item whose index matches, or
    /// null. Their private setters are empty, so assignment has no effect.
    /// </summary>
    public PayItem this[PayType _payType]
    {
        get
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].index == (int)_payType)
                {
                    return itemList[i];
                }
            }
            return null;
        }
        private set { }
    }

    public PayItem this[int _payTypeIndex]
    {
        get
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                if (itemList[i].index == (int)_payTypeIndex)
                {
                    return itemList[i];
                }
            }
            return null;
        }
        private set { }
    }

    /// <summary>
    /// Returns the item ids in list order.
    /// </summary>
    public string[] ProductSkus
    {
        get
        {
            string[] ids = new string[itemList.Count];
            for (int i = 0; i < itemList.Count; i++)
            {
                ids[i] = itemList[i].id;
            }
            return ids;
        }
    }

    public virtual void InitData()
    {
    }

    public virtual void InitPlugin()
    {
    }

    public virtual void InitPlugin(string _receiverName, string _receiveMethod)
    { }

    /// <summary>
    /// By default this returns the flag that SetBillingSupported sets.
    /// </summary>
    public virtual bool canMakePayments()
    {
        return billingSupported;
    }

    public virtual void QueryInventory()
    {
    }


    public virtual void QueryOrder()
    {
    }

    public virtual void Buy(PayItem _item)
    {
    }
    /// <summary>
    /// The default version only logs an error for results that are not SUCCESS.
    /// </summary>
    public virtual void CollectInfoForPayment(String result)
    {
        Debug.LogError("PayChannel error!");
    }
}
/// <summary>
/// Channel base that talks to the current Unity Android activity through AndroidJavaClass and
/// AndroidJavaObject. InitPlugin stores the receiver names and gets the activity; Buy calls the
/// activity's Billing method.
/// </summary>
public class PaySMSBase : PayBase, IAndroid
{
    protected String receiverName;
    protected String receiveMethod;
    private AndroidJavaClass _agent;
    private AndroidJavaObject _content;
    public PaySMSBase()
    {
    }
    public AndroidJavaClass Agent
    {
        get
        {
            return _agent;
        }
    }
    public AndroidJavaObject Content
    {
        get
        {
            return _content;
        }
    }
    public override void InitPlugin(String _receiverName, String _receiveMethod)
    {
        receiverName = _receiverName;
        receiveMethod = _receiveMethod;
        // Off Android, or when the lookup fails, the exception is swallowed and Agent and Content
        // stay null.
        try
        {
            _agent = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            _content = _agent.GetStatic<AndroidJavaObject>("currentActivity");
        }
        catch (Exception)
        {

        }

    }
    public override void Buy(PayItem _item)
    {
        if (Content != null)
        {
            // Calls the Java method Billing with the item id and 1. Without Content the purchase
            // is only logged.
            Content.Call("Billing", _item.id, 1);
        }
        Debug.Log("PaySMSBase Buy: itemID= " + _item.id);

    }
}
