using System;
using UnityEngine;

/// <summary>
/// The time-limited marks on the character screen: the new-year package button, and the countdown
/// of the double-reward activity (to its start, or to its end once on).
/// </summary>
public class TimeLimitView : MonoBehaviour
{
    public static TimeLimitView instance;
    public GameObject IconFacePackageBtn_Obj;
    public GameObject ActivityObj;
    public GameObject ActivityOnObj;
    public UILabel HourTxt, MinuteTxt, SecondTxt;

    void Awake()
    {
        instance = this;
    }

    public void DisPlayActivityCountDown(TimeSpan _countDown, bool _isAwarded)
    {
        ActivityObj.SetActive(true);
        ActivityOnObj.SetActive(_isAwarded);
        _countDown.SetTimeStr(ref HourTxt, ref MinuteTxt, ref SecondTxt);
    }

    public void ActivityOver()
    {
        ActivityObj.SetActive(false);
    }
}
