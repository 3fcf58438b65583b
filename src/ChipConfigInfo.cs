/// <summary>
/// The chips that unlock one hero.
/// </summary>
public class ChipConfigInfo
{
    public ChipNeed ChipNeedInfo;

    public override string ToString()
    {
        return ChipNeedInfo.CType + ":" + ChipNeedInfo.CCount;
    }
}
