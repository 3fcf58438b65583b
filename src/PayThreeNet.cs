/*
 * Acts as a payment-channel adapter on top of PaySMSBase: it fills the item catalog and forwards
 * purchases, order queries, login, sharing, loading screens and device queries to the inherited
 * Content object by method name through Call. Almost every method first checks Content for null
 * and, when it is missing, silently does nothing or returns a fixed default. Several methods also
 * short-circuit when GameRunningData.m_pIns.m_bIsUnityVer is set and return hard-coded values
 * without touching Content. Payment results come back as a semicolon-separated string to
 * CollectInfoForPayment, which hands cancels and failures to CollectInfoManager.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PayThreeNet : PaySMSBase
{
    public PayThreeNet() 
    { }

    /// <summary>
    /// Rebuilds itemList from scratch on each call. The ids are unique but not contiguous, so
    /// itemList cannot be indexed by id: ids 0 to 17 sit at indexes 0 to 17, and id 100 sits at
    /// index 18. Display names are not unique, and one name can carry different prices: 土豪大礼包 costs
    /// 20.0 as id 4 and 12.0 as id 102. Lookups should therefore go by id, not by name.
    /// </summary>
    public override void InitData()
    {
        channelName = "ThreeNet";
        itemList = new List<PayItem>();
        // Ids 0 and 1 have a price of zero. The float prices on the other entries widen to the
        // same double parameter as 0d.
        itemList.Add(new PayItem(0, "0", "测试购买", 0d, new int[] { }));
        itemList.Add(new PayItem(1, "1", "免费礼包", 0d, new int[] { }));
        itemList.Add(new PayItem(2, "2", "爱心大礼包", 0.1f, new int[] { }));
        itemList.Add(new PayItem(3, "3", "超级大礼包", 5.0f, new int[] { }));
        itemList.Add(new PayItem(4, "4", "土豪大礼包", 20.0f, new int[] { }));
        itemList.Add(new PayItem(5, "5", "七天周卡", 25.0f, new int[] { }));
        itemList.Add(new PayItem(6, "6", "5000金币", 3.0f, new int[] { }));
        itemList.Add(new PayItem(7, "7", "18000金币", 6.0f, new int[] { }));
        itemList.Add(new PayItem(8, "8", "45000金币", 12.0f, new int[] { }));
        itemList.Add(new PayItem(9, "9", "20棒棒糖", 5.0f, new int[] { }));
        itemList.Add(new PayItem(10, "10", "100棒棒糖", 15.0f, new int[] { }));
        itemList.Add(new PayItem(11, "11", "150棒棒糖", 20.0f, new int[] { }));
        itemList.Add(new PayItem(12, "12", "铁面英雄礼包", 15.0f, new int[] { }));
        itemList.Add(new PayItem(13, "13", "复活", 2.0f, new int[] { }));
        itemList.Add(new PayItem(14, "14", "超级复活", 4.0f, new int[] { }));
        itemList.Add(new PayItem(15, "15", "一键满级", 12.0f, new int[] { }));
        itemList.Add(new PayItem(16, "16", "80000金币", 20.0f, new int[] { }));
        itemList.Add(new PayItem(17, "17", "250棒棒糖", 30.0f, new int[] { }));

        itemList.Add(new PayItem(100, "100", "超级角色大礼包", 25.0f, new int[] { }));
        itemList.Add(new PayItem(101, "101", "250棒棒糖", 30.0f, new int[] { }));
        itemList.Add(new PayItem(102, "102", "土豪大礼包", 12.0f, new int[] { }));
        itemList.Add(new PayItem(200, "200", "打折铁面侠", 10.0f, new int[] { }));
        itemList.Add(new PayItem(201, "201", "打折周卡", 19.0f, new int[] { }));
        itemList.Add(new PayItem(202, "202", "超级角色大礼包", 25.0f, new int[] { }));

        itemList.Add(new PayItem(230, "230", "新春特惠", 1.0f, new int[] { }));
        itemList.Add(new PayItem(231, "231", "黄金VIP", 6.0f, new int[] { }));
        itemList.Add(new PayItem(232, "232", "白金VIP", 6.0f, new int[] { }));
        itemList.Add(new PayItem(233, "233", "钻石VIP", 6.0f, new int[] { }));
        
    }

    /// <summary>
    /// Runs the base setup before using Content. It then passes the receiver name and method to the
    /// native Init, and billingSupported becomes true only when Content exists.
    /// </summary>
    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        Debug.Log("InitPlugin--------------------");
        base.InitPlugin(_receiverName, _receiveMethod);
        if (Content != null)
        {
            Content.Call("Init", _receiverName, _receiveMethod);
            billingSupported = true;
        }
        // Runs even when Content is null. In that case GetMobileType returns 1, unless the
        // Unity-version flag already returned 1.
        ALBERIXManager.sharedInstance.MobileType = GetMobileType();
    }

    /// <summary>
    /// Only the integer id reaches the native side, so it must match the ids in InitData. When
    /// Content is null no call is made, and no result ever comes back to the caller.
    /// </summary>
    public override void Buy(PayItem _item)
    {
        if (Content != null)
        {
            Debug.Log("Billing--------------------");
            Content.Call("Billing", _item.id);
        }
    }

    public override void QueryOrder()
    {
        if (Content != null)
        {
            // Any exception from the native call is caught and dropped, so a failed query leaves
            // no trace beyond the log line.
            try
            {
                Debug.Log("QueryOrder--------------------");
                Content.Call("QueryOrderSuccee");
            }
            catch
            {
            }
        }
    }


    public void UploadPlayerInfo(int type, string balance, string vip)
    {
        if (Content != null)
        {
            Debug.Log("UploadPlayerInfo--------------------");
            Content.Call("UploadPlayerInfo", type, balance, vip);
        }
    }

    public void ReplenishiPay()
    {
        if (Content != null)
        {
            Debug.Log("ReplenishiPay--------------------");
            Content.Call("ReplenishiPay");
        }
    }

    public void More()
    {
        if (Content != null)
        {
            Debug.Log("More--------------------");
            Content.Call("More");
        }
    }

    public void Exit()
    {
        if (Content != null)
        {
            Debug.Log("Exit--------------------");
            Content.Call("Exit");
        }
    }

    /// <summary>
    /// Returns -1 in the Unity version, the native value when Content exists, and 1 otherwise.
    /// Unlike GetMobileType, it reads m_pIns without a null check, so GameRunningData.m_pIns must
    /// already exist.
    /// </summary>
    public int isMusicEnabled()
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
            return -1;
        if (Content != null)
        {
            Debug.Log("isMusicEnabled--------------------");
            return Content.Call<int>("isMusicEnabled");
        }
        else
        {
            return 1;
        }
    }

    public int GetMobileType()
    {
        if (GameRunningData.m_pIns != null && GameRunningData.m_pIns.m_bIsUnityVer)
            return 1;
        if (Content != null)
        {
            Debug.Log("GetMobileType--------------------");
            return Content.Call<int>("GetMobileType");
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Returns "1.7" in the Unity version and "1.0" when there is no Content. GetVersionCode below
    /// follows the same pattern with 9 and 1.
    /// </summary>
    public string GetVersionName()
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
            return "1.7";
        if (Content != null)
        {
            Debug.Log("GetVersionName--------------------");
            return Content.Call<string>("GetVersionName");
        }
        else
        {
            return "1.0";
        }
    }

    public int GetVersionCode()
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
            return 9;
        if (Content != null)
        {
            Debug.Log("GetVersionCode--------------------");
            return Content.Call<int>("GetVersionCode");
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Has no Unity-version shortcut, so without Content it always reports "unknown".
    /// </summary>
    public string GetChannelID()
    {
        if (Content != null)
        {
            Debug.Log("GetChannelID--------------------");
            return Content.Call<string>("GetChannelID");
        }
        else
        {
            return "unknown";
        }
    }

    /// <summary>
    /// Does nothing at all in the Unity version, even when Content is available.
    /// </summary>
    public void SetPayChannelID(int _Paychannel)
    {
        if (GameRunningData.m_pIns.m_bIsUnityVer)
            return;
        if (Content != null)
        {
            Debug.Log("SetPayChannelID--------------------");
            Content.Call("SetPayChannelID", _Paychannel);
        }
    }

    /// <summary>
    /// Reports false when there is no Content, so callers treat a missing native side as sharing
    /// not available.
    /// </summary>
    public bool ShowAllShareBtn()
    {
        if (Content != null)
        {
            Debug.Log("ShowAllShare--------------------");
            return Content.Call<bool>("ShowAllShare");
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Logs at error level on every call, even when Content is null and nothing else happens.
    /// </summary>
    public void ShowBaiduPause()
    {
        Debug.LogError("baidupause!!!");
        if (Content != null)
        {
            Debug.Log("ShowBaiduPause--------------------");
            Content.Call("ShowBaiduPause");
        }
    }

    public void BZLoading()
    {
        if (Content != null)
        {
            Debug.Log("BZLoading--------------------");
            Content.Call("BZLoading");
        }
    }

    public void YKLoading()
    {
        if (Content != null)
        {
            Debug.Log("YKLoading--------------------");
            Content.Call("YKLoading");
        }
    }

    public void ChangeNum()
    {
        if (Content != null)
        {
            Debug.Log("ChangeNum--------------------");
            Content.Call("ChangeNum");
        }
    }

    /// <summary>
    /// Each share method below makes a native call with no arguments and returns no result to the
    /// caller.
    /// </summary>
    public void ShareWeixinCIRCLE()
    {
        if (Content != null)
        {
            Debug.Log("ShareWeixinCIRCLE--------------------");
            Content.Call("ShareWeixinCIRCLE");
        }
    }

    public void ShareWeixin()
    {
        if (Content != null)
        {
            Debug.Log("ShareWeixin--------------------");
            Content.Call("ShareWeixin");
        }
    }

    public void ShareQQZone()
    {
        if (Content != null)
        {
            Debug.Log("ShareQQZone--------------------");
            Content.Call("ShareQQZone");
        }
    }

    public void ShareSina()
    {
        if (Content != null)
        {
            Debug.Log("ShareSina--------------------");
            Content.Call("ShareSina");
        }
    }

    public void ShareTencentWB()
    {
        if (Content != null)
        {
            Debug.Log("ShareTencentWB--------------------");
            Content.Call("ShareTencentWB");
        }
    }

    public void YDExit()
    {
        if (Content != null)
        {
            Debug.Log("YDExit--------------------");
            Content.Call("YDExit");
        }
    }

    /// <summary>
    /// Only the second ';'-separated field is read. For example, "x;-1" calls PayCancel, and
    /// "x;1002" calls PayFailed with "1002". Any string with fewer than two fields is ignored, and
    /// every value other than "-1" counts as a failure.
    /// </summary>
    public override void CollectInfoForPayment(string result)
    {
        var vals = result.Split(';');
        if (vals.Length < 2)
            return;
        if (vals[1] == "-1")
            CollectInfoManager.instance.PayCancel();
        else
            CollectInfoManager.instance.PayFailed(vals[1]);
    }

    /// <summary>
    /// The three login methods below pass on the callback object and method names so the native
    /// side can report the login result back. Without Content, no callback ever arrives.
    /// </summary>
    public void QQLogin(string _backObj, string _backMethod)
    {
        if (Content != null)
        {
            Content.Call("QQLogin", _backObj, _backMethod);
        }
    }

    public void WXLogin(string _backObj, string _backMethod)
    {
        if (Content != null)
        {
            Content.Call("WXLogin", _backObj, _backMethod);
        }
    }

    public void YKLogin(string _backObj, string _backMethod)
    {
        if (Content != null)
        {
            Debug.Log("YKLogin-----------");
            Content.Call("YKLogin", _backObj, _backMethod);
        }
    }
}
