/// <summary>
/// Tells that the current hero has reached the top level.
/// </summary>
public class MaxLevelTip : PopTip
{
    public UISprite RoleIcon;
    public UILabel RoleNameTxt;

    /// <summary>
    /// _roleIndex counts heroes from 0 (hero type minus one).
    /// </summary>
    public void ShowMaxLevel(int _roleIndex, string _roleName)
    {
        RoleIcon.spriteName = IconTool.GetNewRoleIconName(_roleIndex + 1);
        RoleNameTxt.SetText(_roleName + "已经满级");
        Show(true);
    }

    public void Invoke_CloseMaxLevel()
    {
        Show(false);
        PopPackageLogic.m_pIns.Invoke_CloseMaxLevel();
    }
}
