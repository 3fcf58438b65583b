/// <summary>
/// One hero of the player: its fixed config and its saved state.
/// </summary>
public class HeroInfoBase
{
    public int ThisRoleType { get; private set; }
    public HeroConfigInfo RoleConfigInfoObj { get; private set; }
    public RoleRunningInfoBase RoleRunningInfoObj { get; private set; }

    public HeroInfoBase(int _roleType)
    {
        ThisRoleType = _roleType;
        RoleConfigInfoObj = new HeroConfigInfo(_roleType);
        RoleRunningInfoObj = new RoleRunningInfoBase(_roleType);
    }
}
