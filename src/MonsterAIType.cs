/// <summary>
/// Two monster behaviours, standing or walking, numbered 0 and 1 in declaration order.
/// </summary>
public enum MonsterAIType
{
    Stand,
    Walk,
}
