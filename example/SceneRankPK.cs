// The game scene's rank and PK objects: the rank logic and panel, the PK logic, the rival, its HP
// bar and progress bar, and the PK panels (entrance, bracket with the champion screen, comparison,
// lose or give up, details).
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Adds the rank and PK logic and panels, most under the UILogic found among Engine.Roots. The
    /// contrast panel and progress bar go under the run's MainPanelLogic root. Both roots must
    /// already exist, since First throws when none is found. PKAwardSlots and PKContrastItem build
    /// repeated icon-and-label slots. The entrance is wired to InitPanel/PKBtn only when that
    /// button exists.
    /// </summary>
    static partial void RankPK()
    {
        var ui = Engine.Roots.Select(g => g.GetComponent<UILogic>()).First(u => u != null);
        Add<RankLogic>();
        Add<RankRuleViewManager>();
        Panel<RankPanelLogic>(ui, "RankPanel", p =>
        {
            p.gameObject.AddComponent<TweenPosition>();
            // The boost object is a hidden copy of the loaded RankItem prefab's object, placed
            // under the panel with an Animation added.
            p.RankItem = Resources.Load<RankItemInfo>("Prefabs/RankItem");
            var boost = Object.Instantiate(p.RankItem.gameObject);
            boost.transform.SetParent(p.transform, false);
            boost.AddComponent<Animation>();
            boost.SetActive(false);
            p.BoostAnimObj = boost;
            PanelButton(p.StartAgainBtn, p, "Invoke_RestartBtn");
            // The field is the finish panel's button from Awake on; this child stays the panel's own.
            PanelButton(p.ReturnBtn, p, "Invoke_Return");
        });

        Add<PKLogic>();
        Add<PKRunningLogic>();
        Add<NPCViewLogic>();
        Add<NPCWeaponManager>();
        Add<PKControl>(setup: c =>
        {
            // The rival's tag comes from CommonStr.Instance.RivalStr, and the rival gets its own
            // SpeedManager and collider.
            c.tag = CommonStr.Instance.RivalStr;
            c.gameObject.AddComponent<SpeedManager>();
            c.gameObject.AddComponent<BoxCollider>();
        });

        var entrance = Panel<PKEntrancePanelLogic>(ui, "PKEntrancePanel", p =>
        {
            // Room i of the four gets ModelID i + 1, so IDs run from 1 to 4, and the room's own
            // object is its button. PKRoomInfo's name lacks Panel, so only onClick reaches
            // Invoke_Enter.
            p.RoomInfo = Children(p, "Room", 4).Select((g, i) =>
            {
                var room = g.AddComponent<PKRoomInfo>();
                room.ModelID = i + 1;
                PanelButton(g, room, "Invoke_Enter");
                return room;
            }).ToArray();
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
            var detail = PanelChild(p, "PKDetailPanel");
            detail.SetActive(false);
            detail.AddComponent<TweenPosition>();
            detail.AddComponent<PKDetailPanelLogic>();
            // DetailBtn and the detail panel's CloseBtn both call SetActive_ on the single
            // SetObjActive on the detail object. CloseBtn lies inside the hidden detail panel, so
            // Find reaches it only once that panel is shown.
            PanelButton(PanelChild(p, "DetailBtn"), detail.AddComponent<SetObjActive>(), "SetActive_");
            PanelButton(PanelChild(detail.GetComponent<PKDetailPanelLogic>(), "CloseBtn"), detail.GetComponent<SetObjActive>(), "SetActive_");
        });
        var pkBtn = ui.transform.Find("InitPanel/PKBtn");
        if (pkBtn != null) PanelButton(pkBtn.gameObject, entrance, "Invoke_Open");

        Panel<PKTreeViewPanelLogic>(ui, "PKTreeViewPanel", p =>
        {
            // There are three rival icons, each with its own Win child, so WinMark[i] belongs to
            // RivalIcon[i].
            p.RivalIcon = Children(p, "Rival", 3).Select(g => g.AddComponent<UISprite>()).ToArray();
            p.WinMark = p.RivalIcon.Select(r => PanelChild(r, "Win")).ToArray();
            PanelButton(p.StartBtn, p, "Invoke_StartPK");
            PanelButton(p.GiveUpBtn, p, "Invoke_GiveUp");
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
            var champion = PanelChild(p, "PKChampingPanel").AddComponent<PKChampingPanel>();
            // There are two award slots, each with Count and Name labels made as children of its
            // icon, so the three arrays pair up by index.
            champion.AwardIcon = Children(champion, "Award", 2).Select(g => g.AddComponent<UISprite>()).ToArray();
            champion.AwardTxt = champion.AwardIcon.Select(a => PanelChild(a, "Count").AddComponent<UILabel>()).ToArray();
            champion.AwardName = champion.AwardIcon.Select(a => PanelChild(a, "Name").AddComponent<UILabel>()).ToArray();
            // Restart has no Invoke_ prefix, so only the button's onClick runs it.
            PanelButton(PanelChild(champion, "RestartBtn"), champion, "Restart");
        });

        // Makes three slot sets of two slots each, for Award, WinAward and ChampionAward.
        Panel<PKLoseOrGiveUpPanelLogic>(ui, "PKLoseOrGiveUpPanel", p =>
        {
            (p.AwardIcon, p.AwardTxt) = PKAwardSlots(p, "Award");
            (p.WinAwardIcon, p.WinAwardTxt) = PKAwardSlots(p, "WinAward");
            (p.ChampionAwardIcon, p.ChampionAwardTxt) = PKAwardSlots(p, "ChampionAward");
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
        });

        // Under the run's main panel: leaving it hides the comparison and the bar with it. The
        // rival's HP bar (MainPanelLogic.HPSprite) needs a root of its own, which NPCViewLogic
        // moves, scales and hides.
        var mainPanel = Engine.Roots.Select(g => g.GetComponent<MainPanelLogic>()).First(m => m != null);
        var main = mainPanel.transform;
        // HPSprite moves only while it is a direct child of the main panel; once it is inside
        // NPCHPBar it stays there.
        if (mainPanel.HPSprite.transform.parent == main)
            mainPanel.HPSprite.transform.SetParent(PanelChild(mainPanel, "NPCHPBar").transform, false);
        // This panel is added with Add rather than Panel, so it is not placed under UILogic. The
        // loop below moves it and the progress bar under the main panel and activates both.
        var contrast = Add<PKContrastPanelLogic>("PKContrastPanel", p =>
        {
            p.PlayerItem = PKContrastItem(p, "PlayerItem");
            p.NPCItem = PKContrastItem(p, "NPCItem");
            PanelButton(p.AgainBtn, p, "Invoke_RestartThisTurn");
            PanelButton(PanelChild(p, "ContinueBtn"), p, "Invoke_Continue");
        });
        foreach (Component c in new Component[] { contrast, Add<PKProgressbar>() })
        {
            c.transform.SetParent(main, false);
            c.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Makes two icon slots from the prefix, each with a Count label child; the two returned arrays
    /// pair up by index.
    /// </summary>
    static (UISprite[], UILabel[]) PKAwardSlots(Component parent, string prefix)
    {
        var icons = Children(parent, prefix, 2).Select(g => g.AddComponent<UISprite>()).ToArray();
        return (icons, icons.Select(i => PanelChild(i, "Count").AddComponent<UILabel>()).ToArray());
    }

    /// <summary>
    /// One side of the comparison: a named child with two goal icons and one DeathHid object.
    /// </summary>
    static ContrastItem PKContrastItem(Component parent, string name)
    {
        var item = PanelChild(parent, name).AddComponent<ContrastItem>();
        item.GoalIcon = Children(item, "GoalIcon", 2).Select(g => g.AddComponent<UISprite>()).ToArray();
        item.DeathHid = Children(item, "DeathHid", 1);
        return item;
    }
}
