using System;

/// <summary>
/// A weekly activity from the activity server: on one weekday, from one minute of the day to
/// another, with its rates ("COIN:2;GEM:2").
/// </summary>
public class WeeklyInfo
{
    public DayOfWeek WeekDayID { get; private set; }
    public int StartTime { get; private set; }
    public int FinishTime { get; private set; }
    public string ActivityContent { get; private set; }

    public WeeklyInfo(string _weekDayID, string _activityID, string _startTime, string _finishTime, string _content)
    {
        WeekDayID = (DayOfWeek)int.Parse(_weekDayID);
        StartTime = int.Parse(_startTime);
        FinishTime = int.Parse(_finishTime);
        ActivityContent = _content;
    }
}
