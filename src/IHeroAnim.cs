/// <summary>
/// The animation names a hero model plays, which depend on the suit it wears.
/// </summary>
public interface IHeroAnim
{
    string GetAppearAnim();
    string GetJokeAnim(bool _inLevel = false);
    string GetIdleAnim();
    string GetAttackAnim();
}
