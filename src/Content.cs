using System;

/// <summary>
/// A tutorial dialog: the CSV row's speaker, side and text, and what a tap does once it is read.
/// </summary>
public class Content
{
    public readonly int RoleType;
    public readonly bool Direction;
    public readonly string TalkStr;
    public readonly Action NextAction;

    public Content(TutroailDialogContnet _row, Action _nextAction)
    {
        RoleType = _row.RoleType;
        Direction = _row.Direction;
        TalkStr = _row.TalkStr;
        NextAction = _nextAction;
    }
}
