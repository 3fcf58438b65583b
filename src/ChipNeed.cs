/// <summary>
/// A number of one kind of role chip.
/// </summary>
public class ChipNeed
{
    public StudyItemType CType;
    public int CCount;

    public ChipNeed(StudyItemType _type, int _count)
    {
        CType = _type;
        CCount = _count;
    }
}
