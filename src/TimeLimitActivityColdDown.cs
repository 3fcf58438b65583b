using System;
using UnityEngine;

/// <summary>
/// The new-year package's time limit: once started it counts down CountDownSeconds, after which
/// the package is over and the special offer takes its place. Opening the package starts the
/// count of packages left falling.
/// </summary>
public class TimeLimitActivityColdDown : MonoBehaviour
{
    public static TimeLimitActivityColdDown instance;
    public float CountDownSeconds = 1800f;
    public int PackageNum = 100;
    public UILabel HourTxt, MinuteTxt, SecondTxt;
    public bool m_bIsStart;
    /// <summary>Also set when the package (the iron-face hero) has been bought.</summary>
    public bool m_bIsCountDownOver;
    float remainSeconds;

    void Awake()
    {
        instance = this;
        remainSeconds = CountDownSeconds;
        m_bIsCountDownOver = LocalInfoLogic.m_pIns.GetInt("IconFaceHasBuy", 0) == 1;
    }

    void Start()
    {
        m_bIsStart = true;
    }

    void Update()
    {
        if (!m_bIsStart || m_bIsCountDownOver)
        {
            return;
        }
        remainSeconds = Mathf.Max(0f, remainSeconds - Time.deltaTime);
        TimeSpan.FromSeconds(remainSeconds).SetTimeStr(ref HourTxt, ref MinuteTxt, ref SecondTxt);
        if (remainSeconds == 0f)
        {
            m_bIsCountDownOver = true;
            TimeLimitView.instance.IconFacePackageBtn_Obj.SetActive(false);
            PopPackageLogic.m_pIns.HideNewYearPackage();
            PopPackageLogic.m_pIns.SpecialOfferBtnInit();
        }
    }

    public void StartPackageNumDown()
    {
        CancelInvoke("packageNumDown");
        InvokeRepeating("packageNumDown", 3f, 3f);
    }

    void packageNumDown()
    {
        PackageNum = Mathf.Max(0, PackageNum - UnityEngine.Random.Range(1, 4));
        PopPackageLogic.m_pIns.RefreshNewYearPackageNum(PackageNum == 0, PackageNum);
        if (PackageNum == 0)
        {
            CancelInvoke("packageNumDown");
        }
    }
}
