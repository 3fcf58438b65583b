using System;

/// <summary>
/// A span of super-role days from the activity server.
/// </summary>
public class SuperRoleInfo
{
    public DateTime StartDate { get; private set; }
    public DateTime FinishDate { get; private set; }

    public SuperRoleInfo(string _startDate, string _finishDate)
    {
        StartDate = DateTime.Parse(_startDate);
        FinishDate = DateTime.Parse(_finishDate);
    }
}
