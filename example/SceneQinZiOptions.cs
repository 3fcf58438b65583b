// The game scene's parent-and-child panels and the options panel.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Adds the parent-and-child logic with its result and main panels under the existing UILogic,
    /// then the options panel. QZComps adds one component to each of count named children. QZMove
    /// reparents a part and keeps its local transform. UILogic must already be among Engine.Roots,
    /// since First throws InvalidOperationException otherwise. The result panel is built first
    /// because the main panel's setup moves AwardAbide under it.
    /// </summary>
    static T[] QZComps<T>(Component parent, string prefix, int count) where T : Component =>
        Children(parent, prefix, count).Select(g => g.AddComponent<T>()).ToArray();

    static void QZMove(Component c, GameObject parent) => c.transform.SetParent(parent.transform, false);

    static partial void QinZiOptions()
    {
        Add<QinZiLogic>();
        // Index 0 of the picture pairs is the loser's picture or the child's name, 1 the winner's
        // picture or the parent's name, as QinZiPanelLogic reads them.
        var ui = Engine.Roots.Select(g => g.GetComponent<UILogic>()).First(u => u != null);
        var result = Panel<QinZiResultPanelLogic>(ui, "QinZiResultPanel", r =>
        {
            r.GameGoalContext = QZComps<UILabel>(r, "GameGoalContext", 2);
            r.ResultName = QZComps<UILabel>(r, "ResultName", 2);
            r.FormerPicObj = Children(r, "FormerPic", 2);
            r.LatterPicObj = Children(r, "LatterPic", 2);
            r.FormerNamePic = Children(r, "FormerNamePic", 2);
            r.LatterNamePic = Children(r, "LatterNamePic", 2);
            r.WinAnim = QZComps<Animation>(r, "WinAnim", 2);
            r.ScoreAnim = QZComps<Animation>(r, "ScoreAnim", 2);
            r.FailLine = QZComps<Animation>(r, "FailLine", 2).Select(a => a.gameObject).ToArray();
            r.TimeShort = Children(r, "TimeShort", 2);
            r.GoalIcon = QZComps<UISprite>(r, "GoalIcon", 2);
            // One model copy is made per HeroType.All entry.
            r.RoleModelCopy = Children(r, "RoleModelCopy", GameLogicNew.RoleLogicNew.HeroType.All.Length);
        });

        // The states follow QinZiState: 1 rules, 2 goal, 3 lottery result.
        var qinZi = Panel<QinZiPanelLogic>(ui, "QinZiPanel", p =>
        {
            // Each text moves under the object of the state that shows it, so it hides and shows
            // with that state.
            var s = p.QinZiTreeStateObj = new[] { "Regulation", "Goal", "LottoryResult" }.Select(n => PanelChild(p, n)).ToArray();
            QZMove(p.RegulationTxt, s[0]);
            QZMove(p.GameNumberTxt, s[1]);
            QZMove(p.GoalTxt, s[1]);
            QZMove(p.ParentOrChildTxt, s[1]);
            QZMove(p.ParentOrChildTxt2, s[1]);
            QZMove(p.ShowGoalAnim, s[1]);
            QZMove(p.LottoryResultTxt, s[2]);
            QZMove(p.AwardAbide, result.gameObject);
        });

        // Transform.Find returns null if InitPanel or its QinZiBtn is missing, and reading
        // .gameObject then throws. The handler lives on the parent-and-child panel, not on
        // InitPanel.
        PanelButton(ui.transform.Find("InitPanel/QinZiBtn").gameObject, qinZi, "Invoke_StartQinZi");

        Panel<OptionPanelLogic>(ui, "OptionPanel", o =>
        {
            // The six setting parts go under SystemSettings_Obj. Both about objects start hidden
            // with their version labels inside them.
            foreach (var c in new Component[] { o.MusicOn.transform, o.SoundOn.transform, o.TutorialOn.transform, o.text_Music, o.text_Sound, o.text_Tutorial })
                QZMove(c, o.SystemSettings_Obj);
            QZMove(o.nomalAboutVer_Lal, o.About_Obj);
            QZMove(o.EGameAboutVer_Lal, o.AboutEgame_Obj);
            o.About_Obj.SetActive(false);
            o.AboutEgame_Obj.SetActive(false);
        });
    }
}
