/// <summary>
/// The statistics of a run.
/// </summary>
public class StatisticsInfo
{
    public int Score;
    public float Length;
    public int Gold;
    public int MonsterKill;
    public int ReviveCount;
    public int Fever { get; private set; }

    public void SetFever(int _fever)
    {
        Fever = _fever;
    }
}
