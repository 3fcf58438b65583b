/*
 * Keeps one lazily created instance that forwards ad requests to the current platform object's
 * Content through named Call invocations. Interstitials are gated by a random percentage roll.
 * Rewarded video and banners are skipped while GameUIController reports a tutorial revive.
 * Exceptions thrown by these calls are caught and discarded, so a failing ad call never reaches
 * the game code that asked for it. isVideoRevive asks the platform whether video revive is allowed
 * and answers true when it cannot find out.
 */
using System;
using UnityEngine;

public class ADStrategy
{
    /// <summary>
    /// The single instance, created on the first read of m_pIns.
    /// </summary>
    private static ADStrategy m_pins;
    /// <summary>
    /// Lock object that guards creation of the instance.
    /// </summary>
    private static System.Object m_lock = new System.Object();

    /// <summary>
    /// Cache filled on the first read of CurAndroidObj.
    /// </summary>
    private IAndroid curAndroidObj;

    #region 属性,单例实体
    #region 插屏广告的播放策略

    /// <summary>
    /// Counter that isEbableShowAdByTimesMian advances on each call.
    /// </summary>
    private int tapTimesMain = 0;//主界面播放广告的策略

    #endregion

    /// <summary>
    /// Private, so instances come only through m_pIns.
    /// </summary>
    private ADStrategy()
    {
    }

    public static ADStrategy m_pIns
    {
        get
        {
            // Double-checked locking: the outer test avoids locking once the instance exists, and
            // the inner test stops a thread that waited on the lock from creating a second
            // instance.
            if (m_pins == null)
            {
                lock (m_lock)
                {
                    if (m_pins == null)
                    {
                        m_pins = new ADStrategy();
                    }
                }
            }
            return m_pins;
        }
    }
    #endregion

    /// <summary>
    /// 获取当前平台相应的android对象
    /// </summary>
    /// <value>The current android object.</value>
    public IAndroid CurAndroidObj
    {
        get
        {
            // Fetched once from AndroidManager and then reused; if it comes back null, the next
            // read fetches again.
            if (this.curAndroidObj == null)
            {
                this.curAndroidObj = AndroidManager.Instance.CurAndroidObj;
            }
            return this.curAndroidObj;
        }
    }
    #region 插屏相关广告
    /// <summary>
    /// 插屏显示的次数,按据_proNum考量
    /// </summary>
    /// <returns><c>true</c>, if enabel invoke was ised, <c>false</c> otherwise.</returns>
    /// <param name="_proNum">Pro number.</param>
    public bool isEnabelInvoke(int _proNum)
    {
        // The integer Range excludes its upper bound, so tRan is 1 to 100. With _proNum 30, the
        // values 1 to 30 pass, about a 30 percent chance. A value of 0 or less never passes, and
        // 100 or more always passes.
        int tRan = UnityEngine.Random.Range(1, 101);

        Debug.LogError("tRan:" + tRan);

        return tRan <= _proNum;
    }
    /// <summary>
    /// 主界面插屏显示的策略
    /// </summary>
    /// <returns><c>true</c>, if ebable show ad by times mian was ised, <c>false</c> otherwise.</returns>
    private bool isEbableShowAdByTimesMian()
    {
        tapTimesMain++;
        // Calls 1 and 2 return false, call 3 returns true, and so on every third call.
        return tapTimesMain % 3 == 0;
    }
    /// <summary>
    /// 插屏展示的时机
    /// </summary>
    /// <param name="_proNum">一个随机概率常量</param>
    /// <param name="_targetPos">目标位置</param>
    public void Invoke_ShowChaping(int _proNum, int _targetPos)
    {
        Debug.Log("----显示插屏");
        // A failed roll shows nothing.
        if (this.isEnabelInvoke(_proNum))
        {
            try
            {
                Debug.LogError("Lucky,Invoke_ShowChaping");
                // Reads AndroidManager directly rather than the cached property, and passes
                // _targetPos as the only argument.
                AndroidManager.Instance.CurAndroidObj.Content.Call("ShowChaPing", new System.Object[] { _targetPos });
            }
            catch
            {
            }
        }
    }
    #endregion

    #region 视频广告正在播放时显示激励广告
    /// <summary>
    /// 激励广告展示
    /// </summary>
    public void Invoke_ShowIncentiveVideoAdv()
    {
        // No rewarded video during a tutorial revive.
        if (GameUIController.m_pIns.IsTutorialRevive)
        {
            return;
        }

        Debug.LogError("--------Invoke_ShowIncentiveVideoAdv ");
        try
        {
            if (AndroidManager.Instance.CurAndroidObj.Content != null)
            {
                // Only Content is null-checked. A null CurAndroidObj throws, and the catch
                // swallows it.
                AndroidManager.Instance.CurAndroidObj.Content.Call("ShowIncentiveVideoAdv", new System.Object[] {
					"ALBERIXManager",
					"SMSInVideoAdvResult"});  
            }
        }
        catch
        {
        }
    }
    #endregion

    #region banner激励广告
    public void Invoke_ShowBannerAdv()
    {
        if (GameUIController.m_pIns.IsTutorialRevive)
        {
            return;
        }

        try
        {
            if (AndroidManager.Instance.CurAndroidObj.Content != null)
            {
                // The empty array means the call takes no arguments.
                AndroidManager.Instance.CurAndroidObj.Content.Call("ShowBannerAdv", new System.Object[0]);
            }
        }
        catch
        {
        }
    }

    public void Invoke_CloseBannerAdv()
    {
        try
        {
            if (AndroidManager.Instance.CurAndroidObj.Content != null)
            {
                AndroidManager.Instance.CurAndroidObj.Content.Call("CloseBannerAdv", new System.Object[0]);
            }
        }
        catch
        {
        }
    }
    #endregion

    /// <summary>
    /// 是否可以视频复活
    /// </summary>
    /// <returns><c>true</c>, if video revive was ised, <c>false</c> otherwise.</returns>
    public bool isVideoRevive()
    {
        // Defaults to true, so a null Content or a failed call still allows revive.
        bool b = true;
        try
        {
            if (this.CurAndroidObj.Content != null)
            {
                b = this.CurAndroidObj.Content.Call<bool>("isVideoRevive", new System.Object[0]);
            }
        }
        catch
        {
            b = true;
        }
        return b;
    }
}
