/// <summary>
/// The effects that EffectFactory makes.
/// </summary>
public enum EFFECT_TYPE
{
    EFFECT_HIT_OBSTACLE,
    EFFECT_CRASHOBSTACLE,
    EFFECT_POWERUP,
    EFFECT_REVIVE,
    EFFECT_SETTLE_SMALL,
    EFFECT_LEVELUP3,
}
