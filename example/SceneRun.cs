// The game scene's run: the hero, the managers of a session (speed, roads, start, count, death,
// flight, input, camera, bosses, monsters, items, effects) and the run's two screens.
using UnityEngine;
using GameLogicNew.ItemLogic;

public static partial class Scenes
{
    /// <summary>
    /// Adds the run's components to the scene, from the player's RoleControl through the run's
    /// MainPanel and FinishPanel, and gives the main camera a CameraFocus. MainPanel wires pause,
    /// resume, return and resurrect buttons to MainPanelLogic and builds three prop shops through
    /// PropShop. RankPK later searches Engine.Roots for this MainPanelLogic.
    /// </summary>
    static partial void Run()
    {
        MainCamera.gameObject.AddComponent<CameraFocus>();
        Add<RoleControl>(setup: r =>
        {
            r.tag = "Player";
            // GetComponent must find a CharacterController already on the object, or setting
            // center throws.
            r.GetComponent<CharacterController>().center = new Vector3(0, 1, 0);
        });
        Add<RoleRunLogic>();
        Add<RoleLogic>();
        Add<SpeedManager>();
        Add<SceneBuilder>();
        Add<SceneStartObj>();
        Add<CountDownLogic>();
        Add<DeathControl>();
        Add<FlyControl>();
        Add<TouchScreenInput>();
        Add<CameraController>();
        Add<MainCameraAnimController>();
        Add<SwitchRoleTextureLogic>();
        Add<ScoreMultipleLogic>();
        Add<EffectFactory>();
        Add<BossLogicManager>();
        // The boss view gets three BossIcon children.
        Add<BossViewLogic>(setup: v => v.BossIcons = Children(v, "BossIcon", 3));
        Add<ChestMonsterLogicManager>();
        Add<RoadSideMonsterManager>();
        Add<MudTrpLogic>();
        Add<WeaponManager>();
        Add<ItemClassManager>();
        Add<SuitSkillLogic>();
        Add<RoleLookBack>();
        Add<Shadow>(setup: s => s.gameObject.AddComponent<MeshRenderer>());
        Add<MainPanelLogic>("MainPanel", MainPanel);
        Add<HPTipManager>();
        Add<FinishPanelLogic>("FinishPanel", p =>
        {
            // The restart text's own object becomes the restart button.
            PanelButton(p.RestartGameTxt.gameObject, p, "Invoke_RestartGame");
            PanelButton(p.ReturnBtn, p, "Invoke_Return");
        });
        Add<GameUIController>();
    }

    static void MainPanel(MainPanelLogic p)
    {
        PanelButton(PanelChild(p, "PauseBtn"), p, "Invoke_Pause");
        // Continue and return sit inside PauseObj, and yes and no inside ResurrectTip, so each
        // button hides with its container.
        PanelButton(PanelChild(p.PauseObj.transform, "GoOnBtn"), p, "Invoke_GoOn");
        PanelButton(PanelChild(p.PauseObj.transform, "ReturnBtn"), p, "Invoke_Return");
        PanelButton(PanelChild(p.ResurrectTip.transform, "YesBtn"), p, "Invoke_ResurrectYes");
        PanelButton(PanelChild(p.ResurrectTip.transform, "NoBtn"), p, "Invoke_ResurrectNoReturn");
        p.IPDashShop = PropShop(p, "IPDash", ItemType.IPDash);
        p.IPShieldShop = PropShop(p, "IPShield", ItemType.IPShield);
        p.IPHealHPShop = PropShop(p, "IPHealHP", ItemType.IPHealHP);
    }

    /// A prop's buy and use buttons on the run's screen, with a price slot per currency.
    static ItemInMainPanelShop PropShop(MainPanelLogic p, string name, int type)
    {
        var shop = PanelChild(p, name + "Shop").AddComponent<ItemInMainPanelShop>();
        shop.CurItemType = type;
        foreach (var icon in Children(shop, "CurrencyIcon", 2)) shop.CurrencyIconLst.Add(icon.AddComponent<UISprite>());
        foreach (var value in Children(shop, "CurrencyValue", 2)) shop.CurrencyValueLst.Add(value.AddComponent<UILabel>());
        // For the name IPDash, this builds the child IPDashShop with BuyBtn calling
        // Invoke_BuyIPDash and UseBtn calling Invoke_UseIPDash. Both handlers are on
        // MainPanelLogic, whose type name contains Panel, so Host.Tap's METHOD form accepts them.
        PanelButton(PanelChild(shop, "BuyBtn"), p, "Invoke_Buy" + name);
        PanelButton(PanelChild(shop, "UseBtn"), p, "Invoke_Use" + name);
        return shop;
    }
}
