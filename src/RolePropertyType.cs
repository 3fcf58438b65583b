namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The upgradable properties of a hero.
    /// </summary>
    public enum RolePropertyType
    {
        HP,
    }
}
