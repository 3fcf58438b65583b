/// <summary>
/// Tells that a hero has been unlocked.
/// </summary>
public class UnlockSuccessTip : PopTip
{
    public UISprite RoleIcon;
    public UILabel RoleNameTxt;

    /// <summary>
    /// Fills the icon and the congratulation text before Show(true), so the tip opens with them
    /// set.
    /// </summary>
    public void HandRoleSucesss(int _roleType, string _roleName)
    {
        RoleIcon.spriteName = IconTool.GetNewRoleIconName(_roleType);
        RoleNameTxt.SetText("恭喜获得" + _roleName);
        Show(true);
    }

    /// <summary>
    /// Hides the tip, then lets PopPackageLogic carry on after it.
    /// </summary>
    public void Invoke_CloseHandRoleSucesssPanel()
    {
        Show(false);
        PopPackageLogic.m_pIns.Invoke_CloseHandRoleSucesssPanel();
    }
}
