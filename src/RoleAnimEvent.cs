using UnityEngine;

/// <summary>
/// On a hero model: which animations it plays, as its current suit names them.
/// </summary>
public class RoleAnimEvent : MonoBehaviour
{
    public IHeroAnim HeroAnim { get; private set; }

    void Awake()
    {
        HeroAnim = GetComponent<HeroSuitManager>();
    }

    public void SwitchCloth(HeroSuitManager _suit)
    {
        HeroAnim = _suit;
    }
}
