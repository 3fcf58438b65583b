/// <summary>
/// One row of a dialog CSV: who speaks (RoleType from 1: Dad, Mum, BigHead, MeiXian), on which
/// side (Direction true: right), the text, and for the help dialogs the "Object.Method" that
/// closing it sends.
/// </summary>
public class TutroailDialogContnet
{
    public int ID;
    public int RoleType;
    public bool Direction;
    public string NextAction;
    public string TalkStr;

    /// <summary>
    /// Each role has two dialog prefabs side by side, left then right.
    /// </summary>
    public int PrefabIndex
    {
        get { return RoleType * 2 - (Direction ? 1 : 2); }
    }
}
