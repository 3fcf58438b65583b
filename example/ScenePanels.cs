// The game scene's panel framework (UILogic and its panels), the title panel, the character screen
// with its hero models and suits, and the upgrade and power-up panels.
using System;
using System.Reflection;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

public static partial class Scenes
{
    static partial void Panels()
    {
        Add<ChipManager>();
        Add<RolePropertyManager>();
        Add<SkillManager>();
        Add<HeroPanelLogic>();
        Add<RoleModel>(setup: m =>
        {
            m.HeroModelLst = new System.Collections.Generic.List<GameObject>();
            foreach (int hero in HeroType.All) m.HeroModelLst.Add(HeroModel(m, hero));
        });
        Add<CharacterManager>();

        // Panels live under UILogic and wake with it; they are hidden by UILogic.Init.
        var ui = Add<UILogic>(setup: u =>
        {
            u.ItemProgress.SetActive(false);
            u.YKLoginBtn.SetActive(false);
            PanelButton(u.YKLoginBtn, u, "Invoke_YKLogin");
        });
        Panel<InitPanelLogic>(ui, "InitPanel", p =>
        {
            PanelButton(PanelChild(p, "StartBtn"), p, "Invoke_StartGame");
            PanelButton(PanelChild(p, "AdvGold1000Btn"), p, "Invoke_AdvGold1000");
            PanelButton(PanelChild(p, "AdvGem5Btn"), p, "Invoke_AdvGem5");
            p.StepBtns = new[] { p.QinZiBtn, PanelChild(p, "PKBtn"), PanelChild(p, "OptionBtn") };
            PanelButton(p.StepBtns[2], p, "Invoke_Option");
            PanelButton(p.timesNoUI, p.timesNoUI.AddComponent<SetObjActive>(), "SetActive_");
            p.timesNoUI.SetActive(false);
        });
        Panel<CharacterPanelLogic>(ui, "CharacterPanel", CharacterPanel);
        Panel<UpgradePanelLogic>(ui, "UpgradePanel", p =>
        {
            PanelButton(p.UpgradeBtn, p, "Invoke_UpgradeRole");
            Nest(p.UpgradeBtn, p.PriceTxt);
            PanelButton(PanelChild(p, "PowerupsBtn"), p, "Invoke_Powerups");
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
        });
        Panel<PowerupsPanelLogic>(ui, "PowerupsPanel", PowerupsPanel);
    }

    static T Panel<T>(UILogic ui, string name, Action<T> setup) where T : Component
    {
        var panel = Add(name, setup);
        panel.transform.SetParent(ui.transform, false);
        panel.gameObject.SetActive(true);
        return panel;
    }

    static GameObject PanelChild(Component parent, string name)
    {
        var child = Children(parent, name, 1)[0];
        child.name = name;
        return child;
    }

    /// A button that calls the method, as one wired in the editor.
    static void PanelButton(GameObject g, MonoBehaviour target, string method) =>
        (g.GetComponent<NGUIButton>() ?? g.AddComponent<NGUIButton>()).onClick.Add(new EventDelegate(target, method));

    /// Puts the parts inside the parent, as the panel's layout holds them.
    static void Nest(GameObject parent, params Component[] parts)
    {
        foreach (var part in parts) part.transform.SetParent(parent.transform, false);
    }

    static FieldInfo PrivateField(object target, string field) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic);

    /// A hero's model on the character screen, hidden until shown, with a root per suit part.
    static GameObject HeroModel(RoleModel m, int hero)
    {
        var model = PanelChild(m, HeroType.GetNameByType(hero));
        model.SetActive(false);
        model.transform.localScale = new Vector3(4f, 4f, 4f);
        model.AddComponent<Animation>();
        var suits = hero == HeroType.Panada ? model.AddComponent<PandaSuitManager>() : model.AddComponent<HeroSuitManager>();
        suits.RoleType = hero;
        suits.HeroBody.AddComponent<SkinnedMeshRenderer>();
        var config = Singleton<ChangeSuitManager>.Instance;
        for (int suit = 1; suit <= config.GetRoleSuitNumber(hero); suit++)
        {
            suits.HeroSuitText.Add(new Texture(hero + "_" + suit));
            for (int part = 1; suit > 1 && part <= config.ConfigInfo.SuitConfigInfoMap[hero + "_" + suit].ModelNum; part++)
                suits.HeroSuitRoot.Add(PanelChild(model.transform, suits.HeroSuitNameMap[hero + "_" + suit + "_" + part]));
        }
        if (suits is PandaSuitManager panda)
        {
            panda.BambooObj.AddComponent<MeshRenderer>();
            panda.BambooText.AddRange(new[] { new Texture("Bamboo1"), new Texture("Bamboo2") });
        }
        model.AddComponent(typeof(RoleTexture));
        model.AddComponent(typeof(RoleAnimEvent));
        if (hero == HeroType.IronFaceMan) model.AddComponent(typeof(DynamicAnimControl4Hero));
        var face = model.AddComponent<ExpressionLogic>();
        foreach (var part in new[] { face.LeftEye, face.RightEye, face.Mouth }) part.AddComponent<MeshRenderer>();
        face.Tex4EyeLst.AddRange(new[] { new Texture("EyeClosed"), new Texture("EyeOpen") });
        face.Tex4MouthLst.AddRange(new[] { new Texture("Mouth1"), new Texture("Mouth2"), new Texture("Mouth3") });
        model.AddComponent<CharacterPanelRolePossAnim>();
        return model;
    }

    static void CharacterPanel(CharacterPanelLogic p)
    {
        var circles = Children(p, "HeroCircle", HeroType.All.Length);
        foreach (var c in circles) c.SetActive(false);
        PrivateField(p, "HeroCircleLst").SetValue(p, new System.Collections.Generic.List<GameObject>(circles));
        var character = p.gameObject.AddComponent<CharacterBase>();
        PanelButton(character.UnlockCharacter, p, "Invoke_UnlockCharacter");
        Nest(character.UnlockCharacter, character.HeroUnlockDes, character.HeroUnlockGoldText, character.HeroUnlockGemText);
        Nest(p.unlockPanel, p.curRoleIcon, p.text_CurRoleChipNum, p.text_CurRoleNeedChipNum, p.text_PanelNeedRoleNum,
            p.text_PanelUnlockCost, p.UnlockPanel_gemIcon.transform, p.UnlockPanel_goldIcon.transform);
        Nest(p.button_MaxSee, p.FullTxt);
        PanelButton(p.LastRoleBtn, p, "Invoke_LastPresentShowRole");
        PanelButton(p.NextRoleBtn, p, "Invoke_NextPresentShowRole");
        PanelButton(p.button_Upgrade, p, "Invoke_Upgrade");
        PanelButton(p.button_Unlock, p, "HandUnlockHero");
        PanelButton(p.FullTxt.gameObject, p, "Invoke_FullLevelBtn");
        PanelButton(p.AllHeroBtn, p, "OpenAllHeroPackage");
        PanelButton(p.OverValueBtn, p, "ShowOverValuePackage");
        PanelButton((GameObject)PrivateField(p, "goldObj").GetValue(p), p, "Invoke_AddCoin");
        PanelButton((GameObject)PrivateField(p, "candyObj").GetValue(p), p, "Invoke_AddCandy");
        foreach (var (name, method) in new[] { ("StartBtn", "Invoke_StartGame"), ("ReturnBtn", "Invoke_Return"), ("PowerupsBtn", "Invoke_Powerups"),
            ("RankBtn", "Invoke_EnterRank"), ("LanternBtn", "Invoke_EnterLanternShop") })
            PanelButton(PanelChild(p, name), p, method);

        PanelChild(p, "VipBtn");
        var preview = PanelChild(p, "SuitPreviewLogic").AddComponent<SuitPreviewLogic>();
        PanelButton(preview.AdvUnlockAchieveBtn, preview, "Invoke_AdvUnlockAchieve");
        var suit2 = preview.ChangeSuitBtnObj.AddComponent<SuitButtonItem>();
        suit2.SuitIndex = 2;
        PanelButton(suit2.gameObject, preview, "Invoke_ChangeSuitBtn");
        var suit3 = preview.SuitTwoObj.AddComponent<SuitButtonItem>();
        suit3.SuitIndex = 3;
        PanelButton(suit3.gameObject, preview, "Invoke_ChangeSuitBtnTwo");
        PrivateField(preview, "suitButtonItem").SetValue(preview, new[] { suit2, suit3 });
        Nest(preview.SuitAccessUseLantObj, preview.SuitAccessUseLantTxt);
        Nest(preview.SuitAccessConditionObj, preview.SuitAccessConditionTxt, preview.SuitCandyPriceNum, preview.SuitAccessUseLantObj.transform);
        Nest(preview.SuitIntroduceObj, preview.SuitNameTxt, preview.SuitDescTxt);
        Nest(preview.AdvUnlockObj, preview.AdvTimesAndMax, preview.AdvUnlockAchieveBtn.transform);

        PanelChild(p, "SuitCharacterPanel").AddComponent<SuitCharacterPanel>();
        var win = PanelChild(p, "UnLockCharacterWin").AddComponent<UnLockCharacterWin>();
        PanelButton(win.EnoughObj, win, "Invoke_BuyRole");
        PanelButton(win.NotEnoughObj, win, "Invoke_BuyRoleNotEnough");
        PanelButton(PanelChild(win, "CloseBtn"), win, "OnExit");
        Nest(win.NotEnoughObj, win.NotEnoughTxt);
        var sweep = PanelChild(p, "CharPanelSweepLight").AddComponent<CharPanelSweepLight>();
        sweep.SweepLight = Children(sweep, "SweepLight", 3);
    }

    static void PowerupsPanel(PowerupsPanelLogic p)
    {
        p.OptionItemObjs = new[] { PanelChild(p, "Candy"), PanelChild(p, "Gold"), PanelChild(p, "Prop") };
        foreach (var tab in new[] { "Candy", "Gold", "Prop" }) PanelButton(PanelChild(p, tab + "Tab"), p, "Invoke_Show" + tab);
        PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
        var items = new System.Collections.Generic.List<UpgradeItemInShop>();
        foreach (int type in new[] { GameLogicNew.ItemLogic.ItemType.ICPDash, GameLogicNew.ItemLogic.ItemType.ICPPlane, GameLogicNew.ItemLogic.ItemType.ICPMagnet,
            GameLogicNew.ItemLogic.ItemType.ICPShield, GameLogicNew.ItemLogic.ItemType.ICPTitanDrug, GameLogicNew.ItemLogic.ItemType.ICPLottery })
        {
            var item = PanelChild(p.OptionItemObjs[(int)OptionItem.Prop].transform, GameLogicNew.ItemLogic.ItemType.GetNameByType(type)).AddComponent<UpgradeItemInShop>();
            item.CurItemType = type;
            foreach (var currency in new[] { "Gold", "Gem" })
            {
                item.CurrencyIconLst.Add(PanelChild(item, currency + "Icon").AddComponent<UISprite>());
                item.CurrencyValueLst.Add(PanelChild(item, currency + "Price").AddComponent<UILabel>());
            }
            PanelButton(item.ButtonObj, item, "Invoke_UpgradeItem");
            items.Add(item);
        }
        p.UpgradeItems = items.ToArray();
        for (int i = 1; i <= 4; i++)
        {
            PanelButton(PanelChild(p.OptionItemObjs[(int)OptionItem.Gold].transform, "ExchangeCoin" + i), p, "Invoke_ExchangeCoin" + i);
            PanelButton(PanelChild(p.OptionItemObjs[(int)OptionItem.Candy].transform, "BuyCandy" + i), p, "Invoke_BuyCandy" + i);
        }
        var tipObj = PanelChild(p, "ExchangeCoinSuccessTip");
        tipObj.SetActive(false);
        p.ExchangeSuccessTip = tipObj.AddComponent<ExchangeCoinSuccessTip>();
        PrivateField(p.ExchangeSuccessTip, "coinIconArr").SetValue(p.ExchangeSuccessTip, Array.ConvertAll(Children(p.ExchangeSuccessTip, "CoinIcon", 4), g => g.AddComponent<UISprite>()));
        PanelButton(PanelChild(p.ExchangeSuccessTip, "CloseBtn"), p.ExchangeSuccessTip, "Invoke_CloseExchangeSuccessPanel");
    }
}
