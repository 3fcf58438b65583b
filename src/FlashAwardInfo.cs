using System;

/// <summary>
/// A one-off activity from the activity server, between two times, with its rates.
/// </summary>
public class FlashAwardInfo
{
    public DateTime StartTime { get; private set; }
    public DateTime FinishTime { get; private set; }
    public string ActivityContent { get; private set; }

    public FlashAwardInfo(string _startTime, string _finishTime, string _content)
    {
        StartTime = DateTime.Parse(_startTime);
        FinishTime = DateTime.Parse(_finishTime);
        ActivityContent = _content;
    }
}
