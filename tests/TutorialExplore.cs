using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TutorialExploreTest : GameTest
{
    readonly ITestOutputHelper o;
    public TutorialExploreTest(ITestOutputHelper o) { this.o = o; }
    void P(string tag)
    {
        var m = TutorialManager.m_pIns;
        var d = TutorialDialogManager.m_pIns;
        var cur = m.m_CurrentTutorial;
        string st = cur == null ? "-" : cur.GetType().Name + ":" + typeof(TutorialBase).GetField("m_pState", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(cur);
        var lines = Host.Show().Split('\n');
        string active = string.Join(" ", Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.parent != null && g.transform.parent.parent != null && g.transform.parent.parent.name == "TutorialManager").Select(g => g.transform.parent.name.Replace("Tutorial","") + "/" + g.name));
        string dialog = Host.Find("Content")?.GetComponent<UILabel>().text;
        o.WriteLine($"{tag} t={Time.time:F1} z={RoleControl.m_pIns.transform.position.z:F0} pause={GameUIController.m_pIns.m_PauseGame} en={m.m_Enable} cur={st} idx={d.DialogIndex} panel={UILogic.m_pIns.CurPanelName} dlg={dialog} act=[{active}]");
    }
    void Read() { Host.Tap("Mask"); Host.Tap("Mask"); Host.Wait(0.1f); }

    [Fact]
    public void Explore()
    {
        ToGame(); P("title");
        Read(); Read(); P("p1"); Read(); P("started");
        Host.Wait(2f); P("after start anim");
        if (TutorialDialogManager.m_pIns.DialogIndex < 3) { TutorialDialogManager.m_pIns.TutorialDialogLogic(3); P("forced 3"); }
        for (int i = 0; i < 4; i++) { Read(); P("read"); }
        string last = ""; bool wasL = false, wasR = false;
        for (int i = 0; i < 400; i++)
        {
            Host.Wait(0.25f);
            var cur = TutorialManager.m_pIns.m_CurrentTutorial;
            string step = cur == null ? "-" : cur.GetType().Name;
            bool left = Engine.AllObjects().Any(g => g.activeInHierarchy && g.name == "m_LeftArrow");
            bool right = Engine.AllObjects().Any(g => g.activeInHierarchy && g.name == "m_RightArrow");
            bool up = Engine.AllObjects().Any(g => g.activeInHierarchy && g.name == "m_UpArrow");
            string key = step + left + right + up + GameUIController.m_pIns.m_PauseGame + TutorialDialogManager.m_pIns.DialogIndex;
            if (key != last) { P("run"); last = key; }
            if (Host.Find("Mask") != null) { Read(); P("read"); continue; }
            if (left && !wasL) { Host.Tap("RoleControl", "MoveLeft"); P("moveleft"); }
            else if (right && !wasR) { Host.Tap("RoleControl", "MoveRight"); P("moveright"); }
            else if (up && GameUIController.m_pIns.m_PauseGame) { Host.Tap("RoleControl", "Jump"); P("jump"); }
            wasL = left; wasR = right;
            if (step == "TutorialAttack" && i % 2 == 0) Host.Tap("RoleControl", "Attack");
        }
    }

    [Fact]
    public void ExploreBoss()
    {
        ToGame();
        TutorialDialogManager.m_pIns.TutorialDialogLogic(16);
        Restart(); ToGame(); P("restarted");
        Host.Tap("InitPanel/StartBtn"); Host.Wait(0.1f); P("char");
        Host.Tap("CharacterPanel/StartBtn"); Host.Wait(0.1f); P("itembegin");
        Host.Tap("ItemBeginPanel", "Invoke_StartGame"); P("start");
        string last = "";
        for (int i = 0; i < 400; i++)
        {
            Host.Wait(0.25f);
            string key = GameUIController.m_pIns.m_PauseGame + "" + TutorialDialogManager.m_pIns.DialogIndex + TutorialManager.m_pIns.m_Enable + (TutorialManager.m_pIns.m_CurrentTutorial?.name) + BossLogicManager.m_pIns.CurBossLogic?.IsBeaten + string.Join(",", Engine.AllObjects().Where(g => g.activeInHierarchy && g.transform.parent != null && g.transform.parent.name == "TutorialDeath").Select(g => g.name));
            if (key != last) { P("boss " + key); last = key; }
            if (Host.Find("Mask") != null) { Read(); P("read"); continue; }
            if (i % 2 == 0 && !GameUIController.m_pIns.m_PauseGame) RoleControl.m_pIns.Attack();
        }
    }
}
