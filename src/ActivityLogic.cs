/*
 * Works out which timed bonus activity is running at the server's clock and turns its content into
 * coin and gem multipliers. FetchInfo sends a request through a function the caller supplies.
 * onSuccess then fills the super-role, weekly and flash-award lists, falling back to copies cached
 * locally, and records the server time together with the local time it arrived. It then picks the
 * current content through the indexer. From then on Update advances a server clock from the local
 * clock every frame and reports countdowns, starts and finishes to the IActivityView. The indexer,
 * the content setter and Update share activityStartTime, activityFinishTime and bInActivity, so
 * the order in which they run matters.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the activity state that ActivityLogic.Update reports every frame while ticking, and
/// every change of activity content.
/// </summary>
public interface IActivityView
{
    void OnActivityPreStart(TimeSpan _countDown); //即将活动
    void OnActivityStart();  //活动开始
    void OnActivityPreFinish(TimeSpan _countDown);  //活动即将结束
    void OnActivityFinish(); //活动结束
    void OnActivityChangeEvent(string _content, DateTime _startTime, DateTime _finishTime);  //活动出发
}

public class ActivityLogic : MonoBehaviour
{
    /// <summary>
    /// Keys of the content string; the text before each colon is converted to one of these.
    /// </summary>
    public enum ActivityType
    {
        NONE,
        COIN,
        GEM
    }
    /// <summary>
    /// Backing field of curActivityContent; it starts empty, so the first non-empty content counts
    /// as a change.
    /// </summary>
    private string _curActivityContent = string.Empty;
    /// <summary>
    /// Chooses between the two request endpoints in Awake.
    /// </summary>
    [SerializeField]
    private bool enableDevUrl;
    private string url;

    /// <summary>
    /// Single instance, set in Awake; other classes reach the logic through it.
    /// </summary>
    public static ActivityLogic m_pIns = null;
    public IList<SuperRoleInfo> SuperRoleLst = new List<SuperRoleInfo>();
    public IList<WeeklyInfo> WeeklyInfoLst = new List<WeeklyInfo>();
    public IList<FlashAwardInfo> FlashAwardInfoLst = new List<FlashAwardInfo>();

    private IActivityView activityView = null;

    /// <summary>
    /// Set only by onSuccess and cleared by onFail; Update does nothing until a fetch has
    /// succeeded.
    /// </summary>
    private bool tickEnable = false;
    private DateTime curServerTime;

    #region 活动属性定义
    public DateTime StartTime { get; private set; }
    /// <summary>
    /// Server time read from the reply's CurTime. It is paired with StartTime, the local time at
    /// which it was read, to derive the running server clock.
    /// </summary>
    public DateTime ServerTimeWhenStart { get; private set; }
    public DateTime CurServerTime
    {
        get
        {
            return this.curServerTime;
        }
        // When the derived clock crosses midnight, the indexer runs again for the new date, so a
        // new day's content is picked up even if no activity ended.
        private set
        {
            if (this.curServerTime.Date != value.Date)
            {
                this.curActivityContent = this[value, true];
					
            }
            this.curServerTime = value;
        }
    }
    /// <summary>
    /// Bounds of the activity found by the last indexer call, or of an upcoming weekly slot; Update
    /// compares the server clock against them.
    /// </summary>
    private DateTime activityStartTime;

    private DateTime activityFinishTime;

    private float coinRate;
    private float gemRate;

    /// <summary>
    /// True while an activity covers the server clock, and the rate getters return 1 whenever it is
    /// false. The indexer sets it as a side effect.
    /// </summary>
    private bool bInActivity = false;
    private string curActivityContent
    {
        get { return this._curActivityContent; }
        // Assigning the same text again does nothing, so the view hears only real changes and the
        // rates are not parsed again.
        set
        {
            if(!this._curActivityContent.Equals(value))
            {
                this._curActivityContent = value;
                this.activityView.OnActivityChangeEvent(this._curActivityContent, this.activityStartTime, this.activityFinishTime);

                // A rate the new content does not name goes back to 1.
                this.CoinRate = 1.0f;
                this.GemRate = 1.0f;
                // Content is a list of TYPE:value pairs separated by semicolons. For example,
                // COIN:2;GEM:1.5 gives a coin rate of 2 and a gem rate of 1.5; empty items are
                // skipped.
                string[] _contentArr = this._curActivityContent.Split(';');
                for (int i = 0; i < _contentArr.Length; i++)
                {
                    if (!_contentArr[i].Equals(string.Empty))
                    {
                        string[] _type_value = _contentArr[i].Split(':');
                        // Pairs without exactly one colon are ignored.
                        if (_type_value.Length != 2)
                        {
                            continue;
                        }
                        ActivityType _type = _type_value[0].Convert2EnumType<ActivityType>();
                        if (_type == ActivityType.COIN)
                        {
                            // Parsed with the invariant culture, so a decimal point reads the same
                            // under every device locale.
                            this.CoinRate = float.Parse(_type_value[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if (_type == ActivityType.GEM)
                        {
                            this.GemRate = float.Parse(_type_value[1], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            Debug.LogError("ActivityType Type Not Exists!");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Multiplier for coin rewards: the rate from the current content while an activity runs,
    /// otherwise 1. GemRate works the same way for gems.
    /// </summary>
    public float CoinRate
    {
        get
        {
            if(!this.bInActivity)
            {
                return 1.0f;
            }
            return this.coinRate;
        }
        private set { this.coinRate = value; }
    }

    public float GemRate
    {
        get
        {
            if (!this.bInActivity)
            {
                return 1.0f;
            }
            return this.gemRate;
        }
        private set { this.gemRate = value; }
    }

    #endregion 活动比率

    #region 超级角色开始时间和结束时间
    /// <summary>
    /// 是否是超级角色日
    /// </summary>
    /// <returns></returns>
    public bool IsSuperRoleActive()
    {
        if (this.SuperRoleLst.Count == 0)
        {
            return false;
        }
        // An entry matches when its start date is not after the server time and its finish date is
        // not before it, both bounds included; the first match returns true.
        for (int i = 0; i < this.SuperRoleLst.Count; i++)
        {
            if (this.SuperRoleLst[i].StartDate.CompareTo(this.CurServerTime) <= 0)
            {
                if (this.SuperRoleLst[i].FinishDate.CompareTo(this.CurServerTime) >= 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion

    #region 暴利周活动

    /// <summary>
    /// 根据_curTime，返回_curTime对应的活动的名称
    /// </summary>
    /// <returns>The indexer.</returns>
    /// <param name="_curTime">Current time.</param>
    public string this[DateTime _curTime, bool _flag = false]
    {
        // Searches in priority order: flash-award windows first, then today's weekly slots that
        // cover the time, then the first of today's weekly slots starting at or after it. The
        // first two set bInActivity and record the slot's bounds. The third leaves bInActivity
        // false, records the bounds only when _flag is true, and still returns that slot's
        // content. Returns an empty string when nothing matches.
        get
        {
            this.bInActivity = true;
            int i = 0;
            //计费点活动
            for (i = 0; i < this.FlashAwardInfoLst.Count; i++)
            {
                if (this.FlashAwardInfoLst[i].StartTime.CompareTo(_curTime) <= 0)
                {
                    if (this.FlashAwardInfoLst[i].FinishTime.CompareTo(_curTime) >= 0)
                    {
                        this.activityStartTime = this.FlashAwardInfoLst[i].StartTime;
                        this.activityFinishTime = this.FlashAwardInfoLst[i].FinishTime;
                        return this.FlashAwardInfoLst[i].ActivityContent;
                    }
                }
            }
            // Minutes since midnight, the unit of weekly StartTime and FinishTime; 14:30 gives
            // 870.
            int curMode = _curTime.Minute + _curTime.Hour * 60;
            //高爆活动
            for (i = 0; i < this.WeeklyInfoLst.Count; i++)
            {
                if (this.WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek)
                {
                    if (this.WeeklyInfoLst[i].StartTime <= curMode)
                    {
                        if (this.WeeklyInfoLst[i].FinishTime >= curMode)
                        {
                            this.activityStartTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, this.WeeklyInfoLst[i].StartTime / 60, this.WeeklyInfoLst[i].StartTime % 60, 0);

                            // A finish of 1440, for example, gives 1440 / 60 = 24, which is not an
                            // hour of the day, so the slot is clamped to end at 23:59:59 on the
                            // same date.
                            if (this.WeeklyInfoLst[i].FinishTime / 60 > 23)
                            {
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, 23, 59, 59);
                            }
                            else
                            {
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, this.WeeklyInfoLst[i].FinishTime / 60, this.WeeklyInfoLst[i].FinishTime % 60, 0);
                            }
                            return this.WeeklyInfoLst[i].ActivityContent;
                        }
                    }
                }
            }
            // No running activity was found, so from here on the rate getters return 1.
            this.bInActivity = false;
            //不开启活动，活动结束
            for (i = 0; i < this.WeeklyInfoLst.Count; i++)
            {
                if (this.WeeklyInfoLst[i].WeekDayID == _curTime.DayOfWeek)
                {
                    // An upcoming slot today. Its content is returned even though it has not
                    // started, so Update can count down to the bounds set here.
                    if (this.WeeklyInfoLst[i].StartTime >= curMode)
                    {
                        if (_flag)
                        {
                            this.activityStartTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, this.WeeklyInfoLst[i].StartTime / 60, this.WeeklyInfoLst[i].StartTime % 60, 0);
                            if (this.WeeklyInfoLst[i].FinishTime / 60 > 23)
                            {
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, 23, 59, 59);
                            }
                            else
                            {
                                this.activityFinishTime = new DateTime(_curTime.Year, _curTime.Month, _curTime.Day, this.WeeklyInfoLst[i].FinishTime / 60, this.WeeklyInfoLst[i].FinishTime % 60, 0);
                            }
                        }
                        return this.WeeklyInfoLst[i].ActivityContent;
                    }
                }
            }
            return string.Empty;
        }
    }
    #endregion

    #region 协程的一些处理
    void Update()
    {
        if (!this.tickEnable)
        {
            return;
        }
        // Server clock = server time at fetch + local time elapsed since then. For example, server
        // 10:00 at fetch plus five local minutes gives 10:05. Going through the setter runs the
        // indexer again when the date changes.
        this.CurServerTime = ServerTimeWhenStart.Add(DateTime.Now.Subtract(StartTime));

        if (this.curActivityContent.Equals(string.Empty))
        {
            this.activityView.OnActivityFinish();
            return;
        }
        if (bInActivity)
        {
            // Once the finish passes, the indexer is queried with _flag true, so the next slot's
            // bounds are loaded before the view hears of the finish.
            if (this.CurServerTime.CompareTo(this.activityFinishTime) >= 0)
            {
                this.bInActivity = false;
                this.curActivityContent = this[this.CurServerTime, true];
                this.activityView.OnActivityFinish();
            }
            else
            {
                this.activityView.OnActivityPreFinish(this.activityFinishTime.Subtract(this.CurServerTime));
            }
        }
        else
        {
            // Within 60 minutes before the next start, the view gets the remaining countdown every
            // frame. A start more than an hour ahead falls through to the finish report.
            if (this.activityStartTime.CompareTo(this.CurServerTime) >= 0)
            {
                if (this.activityStartTime.Subtract(this.CurServerTime).TotalMinutes <= 60.0)
                {
                    this.activityView.OnActivityPreStart(this.activityStartTime.Subtract(this.CurServerTime));
                    return;
                }
            }
            // The clock is inside the recorded window while the flag is unset, so the activity is
            // marked running; the next frame reports a pre-finish countdown instead.
            if (this.CurServerTime.CompareTo(this.activityStartTime) >= 0)
            {
                if (this.CurServerTime.CompareTo(this.activityFinishTime) <= 0)
                {
                    this.bInActivity = true;
                    this.activityView.OnActivityStart();
                    return;
                }
            }
            this.activityView.OnActivityFinish();
        }
    }
    #endregion

    /// <summary>
    /// Registers the instance and picks the endpoint before any FetchInfo call can build its query.
    /// </summary>
    void Awake()
    {
        ActivityLogic.m_pIns = this;
        if(enableDevUrl)
        {
            url = "http://server.example/test/1.6_test/get_activity_info.php";
        }
        else
        {
            url = "http://server.example/1.6/get_activity_info.php";
        }
    }

    /// <summary>
    /// Rates start at 1; while bInActivity is false the getters already return 1 either way.
    /// </summary>
    void Start()
    {
        this.CoinRate = 1.0f;
        this.GemRate = 1.0f;
    }

    /// <summary>
    /// Asks the activity server for this channel's activities through _request, which answers
    /// onSuccess or onFail; _view hears the activity's start and finish.
    /// </summary>
    public void FetchInfo(string _idg, string _key, string _channelID, Action<string, Action<string>, Action<string>> _request, IActivityView _view)
    {
        // The view is set before the reply arrives, because the content setter and Update report
        // to it.
        this.activityView = _view;
        // The query carries the app id, key and channel id as plain parameters; the request
        // function decides how the call is made and which callback runs.
        _request(this.url + "?idg=" + _idg + "&key=" + _key + "&channel_id=" + _channelID, onSuccess, onFail);
    }

    /// <summary>
    /// Expects a reply separated by '|' whose second field is JSON with SuperRole, Weekly,
    /// FlashAward and CurTime sections.
    /// </summary>
    void onSuccess(string _param)
    {
        this.tickEnable = true;
        string[] _arr = _param.Split('|');
        JsonData _jsonData = JsonMapper.ToObject(_arr[1]);

        JsonData _superRoleInfo = _jsonData["SuperRole"];

        // A section equal to an empty string means the copy cached by an earlier reply is used.
        // Any other section except -1 replaces that cache, and a -1 section leaves its list empty.
        if (_superRoleInfo.Equals(string.Empty))
        {
            _superRoleInfo = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("SuperRoleInfo", string.Empty));
        }
        else
        {
            if (!_superRoleInfo.ToString().Equals("-1"))
            {
                LocalInfoLogic.m_pIns.SetString("SuperRoleInfo", _superRoleInfo.ToJson());
            }
        }
        this.SuperRoleLst.Clear();
        if (!_superRoleInfo.ToString().Equals("-1"))
        {
            for (int i = 0; i < _superRoleInfo.Count; i++)
            {
                JsonData _temp = _superRoleInfo[i];
                this.SuperRoleLst.Add(new SuperRoleInfo(_temp["START_DATE"].ToString(), _temp["FINISH_DATE"].ToString()));
            }
        }

        JsonData _weeklyInfo = _jsonData["Weekly"];

        if (_weeklyInfo.Equals(string.Empty))
        {
            _weeklyInfo = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("WeeklyActivityInfo", string.Empty));
        }
        else
        {
            if (!_weeklyInfo.ToString().Equals("-1"))
            {
                LocalInfoLogic.m_pIns.SetString("WeeklyActivityInfo", _weeklyInfo.ToJson());
            }
        }
        this.WeeklyInfoLst.Clear();
        if (!_weeklyInfo.ToString().Equals("-1"))
        {
            for (int i = 0; i < _weeklyInfo.Count; i++)
            {
                JsonData _temp = _weeklyInfo[i];
                this.WeeklyInfoLst.Add(new WeeklyInfo(_temp["WEEKDAY_ID"].ToString(), _temp["ACTIVITY_ID"].ToString(), _temp["START_TIME"].ToString(),
                    _temp["FINISH_TIME"].ToString(), _temp["ACTIVITY_CONTENT"].ToString()));
            }
        }

        JsonData _flashInfo = _jsonData["FlashAward"];
        if (_flashInfo.Equals(string.Empty))
        {
            _flashInfo = JsonMapper.ToObject(LocalInfoLogic.m_pIns.GetString("FlashAwardActivityInfo", string.Empty));
        }
        else
        {
            if (!_flashInfo.ToString().Equals("-1"))
            {
                LocalInfoLogic.m_pIns.SetString("FlashAwardActivityInfo", _flashInfo.ToJson());
            }
        }
        this.FlashAwardInfoLst.Clear();
        if (!_flashInfo.ToString().Equals("-1"))
        {
            for (int i = 0; i < _flashInfo.Count; i++)
            {
                JsonData _temp = _flashInfo[i];
                this.FlashAwardInfoLst.Add(new FlashAwardInfo(_temp["START_TIME"].ToString(), _temp["FINISH_TIME"].ToString(), _temp["ACTIVITY_CONTENT"].ToString()));
            }
        }

        JsonData _serverTimeInfo = _jsonData["CurTime"];
        // DateTime.Parse without a format provider reads the text with the device's current
        // culture.
        this.ServerTimeWhenStart = DateTime.Parse(_serverTimeInfo.ToString());
       
        // Local time at the moment the server time was read; Update measures elapsed time from it.
        this.StartTime = DateTime.Now;
        // Passing _flag true also loads the bounds of an upcoming slot, so Update can count down
        // to it at once.
        this.curActivityContent = this[this.ServerTimeWhenStart, true];
    }

    /// <summary>
    /// On failure, ticking stops and the stored rates go back to 1.
    /// </summary>
    void onFail(string _param)
    {
        this.tickEnable = false;
        this.CoinRate = 1.0f;
        this.GemRate = 1.0f;
    }
}
