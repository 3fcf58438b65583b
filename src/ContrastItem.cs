/*
 * Fills one result panel from a win flag, a score, a role type and two mode flags, choosing
 * between win and lose visuals and between two layouts. The goal text comes from the running
 * match's theme, and the goal icons come from IconTool by that theme ID. Later steps overwrite
 * earlier ones, so the distance override runs last.
 */
using UnityEngine;

public class ContrastItem : MonoBehaviour
{

    public UILabel Name;
    public UILabel GoalDesc;
    public UILabel GoalName;
    public UISprite[] GoalIcon;
    public UILabel GoalResult;
    public GameObject WinRoot;
    public GameObject LoseRoot;
    public GameObject Model;
    public GameObject LoseAnimRoot;
    public Animation WinAnim;
    public GameObject LessTimeObj;
    public GameObject OneDeathObj;
    public GameObject[] DeathHid;

    public void Init(bool _winState, int _result, int _roleType, bool _showLessTime, bool _oneDeathLose)
    {
        WinRoot.SetActive(_winState);
        LoseRoot.SetActive(!_winState);
        LoseAnimRoot.SetActive(!_winState);
        if (_winState)
        {
            WinAnim.Play();
        }
        GoalDesc.SetText(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);
        GoalName.SetText(PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Name);

        OneDeathObj.SetActive(_oneDeathLose);
        if (_oneDeathLose)
        {
            // One-death mode uses a tighter layout with an enlarged win root, and leaves the goal
            // icons and result label as they were.
            LoseRoot.transform.localPosition = new Vector3(0, -55.3f, 0);
            WinRoot.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
            WinRoot.transform.localPosition = new Vector3(0, 54, 0);
        }
        else
        {
            LoseRoot.transform.localPosition = new Vector3(0, -101, 0);
            WinRoot.transform.localScale = new Vector3(1, 1, 1);
            WinRoot.transform.localPosition = new Vector3(0, 3, 0);
            for (int i = 0; i < GoalIcon.Length; ++i)
            {
                GoalIcon[i].spriteName = IconTool.GetGoalIconName(PKRunningLogic.m_pIns.ThemeID);
            }
            GoalResult.SetText(_result.ToString());
        }

        foreach (GameObject hideObj in DeathHid)
        {
            hideObj.SetActive(!_oneDeathLose);
        }

        Name.SetText(RolePropertyManager.m_pIns.GetRoleName(_roleType));

        LessTimeObj.SetActive(_showLessTime);
        // Runs after the theme-based icons were set, so it replaces them; with theme 2 the icons
        // are first Icon_Gold and then Icon_Distance.
        if (_showLessTime)
        {
            GoalName.SetText("距离");
            for (int i = 0; i < GoalIcon.Length; ++i)
            {
                GoalIcon[i].spriteName = "Icon_Distance";
            }
        }
    }
}
