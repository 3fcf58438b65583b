// The game scene's shops and pop-ups: the pop-up hub (its tips come from Resources/Tip), the start
// item screen, the lantern shop, the VIP, daily login and quiz panels, the time-limited package,
// the mail view and the title screen's tiger and tomato.
using System.Linq;
using UnityEngine;
using GameLogicNew.ItemLogic;

public static partial class Scenes
{
    /// <summary>
    /// Builds the shop and pop-up objects of the game scene. Each Add leaves its object inactive,
    /// so the setups below can fill fields and hide children before any Awake runs; Game wakes
    /// everything at the end through Activate.
    /// </summary>
    static partial void Shops()
    {
        // First throws if no root is named UILogic, so that object must already exist when Game
        // reaches Shops.
        var ui = Engine.Roots.First(g => g.name == "UILogic").GetComponent<UILogic>();
        var title = ui.transform.Find("InitPanel");
        // The title animation component sits on a child of InitPanel, and its tiger and tomato
        // objects become the two buttons below.
        var anim = PanelChild(title, "IniAnimLogic").AddComponent<IniAnimLogic>();
        PanelButton(anim.TigerAnim.gameObject, anim, "Invoke_Tiger");
        PanelButton(anim.TomatoesAnim.gameObject, anim, "Invoke_Tomatoes");

        // These four need no inspector values, only their own inactive object named after the
        // type.
        Add<MagicBoxManager>();
        Add<LotteryManager>();
        Add<MailAwardIconTools>();
        Add<DayilyLoginLogic>();
        // Kept in pops because the time-limited view's package button, wired further down, calls
        // into it.
        var pops = Add<PopPackageLogic>(setup: p =>
        {
            // Every pop-up starts hidden, including the black mask, which is private and so read
            // by reflection.
            foreach (var pop in new[] { p.MonthPackage, p.FailureBuyPackage, p.IconFaceMainPackage, p.SuccessBuyAllHeroPop, p.ConnectionFailed,
                p.RedeemFailedPanel, p.RedeemNetFailedPanel, p.BuyingPopPackage, (GameObject)PrivateField(p, "blackLastRankMask").GetValue(p) })
                pop.SetActive(false);
            PanelButton(PanelChild(p.FailureBuyPackage.transform, "CloseBtn"), p, "Invoke_CloseFailureBuy");
            PanelButton(PanelChild(p.SuccessBuyAllHeroPop.transform, "CloseBtn"), p, "Invoke_CloseSuccessBuyAllHeroPop");
            PanelButton(PanelChild(p.RedeemFailedPanel.transform, "CloseBtn"), p, "Invoke_CloseRedeemFailedPanel");
            // Both redeem failure panels close through the same method.
            PanelButton(PanelChild(p.RedeemNetFailedPanel.transform, "CloseBtn"), p, "Invoke_CloseRedeemFailedPanel");
            PanelButton(PanelChild(p.MonthPackage.transform, "BuyBtn"), p, "Invoke_BuyMonthPackageBtn");
            PanelButton(PanelChild(p.MonthPackage.transform, "CloseBtn"), p, "Invoke_CloseMonthPackage");
            PanelButton(PanelChild(p.IconFaceMainPackage.transform, "CloseBtn"), p, "Invoke_CloseIconFacePackage");
        });
        Add<TimeLimitView>(setup: v =>
        {
            v.ActivityObj.SetActive(false);
            // The button sits on the view's object but calls the package logic's method.
            PanelButton(v.IconFacePackageBtn_Obj, pops, "Invoke_OpenIconFacePackage");
        });
        Add<TimeLimitActivityColdDown>();
        Add<MailViewManager>(setup: m =>
        {
            var tip = m.gameObject.AddComponent<MailPopTip>();
            // The two confirm pop-ups are private fields of the new MailPopTip, and both start
            // hidden.
            foreach (var field in new[] { "receiveAllAwardPop", "deleteAllReadPop" }) ((GameObject)PrivateField(tip, field).GetValue(tip)).SetActive(false);
        });

        Add<ItemBeginPanelLogic>("ItemBeginPanel", p =>
        {
            // The label order is plane, more HP, dash, so SurplusNumber[0] counts planes.
            p.SurplusNumber = new[] { "IBPlaneNum", "IBMoreHPNum", "IBDashNum" }.Select(n => PanelChild(p, n).AddComponent<UILabel>()).ToArray();
            p.IBPlaneInShop = BeginItem(p, ItemType.IBPlane);
            p.IBMoreHPInShop = BeginItem(p, ItemType.IBMoreHP);
            p.IBDashInShop = BeginItem(p, ItemType.IBDash);
            // Each pair names a child of the panel and the method that its click calls on the
            // panel.
            foreach (var (name, method) in new[] { ("BuyIBPlaneBtn", "Invoke_BuyIBPlane"), ("BuyIBMoreHPBtn", "Invoke_BuyIBMoreHP"),
                ("BuyIBDashBtn", "Invoke_BuyIBDash"), ("StartBtn", "Invoke_StartGame"), ("ReturnBtn", "Invoke_BringLastPanelIn"),
                ("MagicBoxBtn", "Invoke_PrewarAnswer") })
                PanelButton(PanelChild(p, name), p, method);
            // The gold and candy objects are private, so reflection fetches them before they
            // become buttons.
            PanelButton((GameObject)PrivateField(p, "goldObj").GetValue(p), p, "Invoke_AddCoin");
            PanelButton((GameObject)PrivateField(p, "candyObj").GetValue(p), p, "Invoke_AddCandy");
        });

        Add<LanternShopPanelLogic>("LanternShopPanel", p =>
        {
            p.gameObject.AddComponent<TweenPosition>();
            // Page 0 holds the new clothes and page 1 the festival gifts. The tabs, labels and
            // pictures below follow the same index order.
            p.OptionItems = new[] { PanelChild(p, "NewClothes"), PanelChild(p, "SpringFestivalGift") };
            // Each page scrolls vertically with the bar found on its ScrollBar child.
            foreach (var item in p.OptionItems) item.AddComponent<UIScrollView>().verticalScrollBar = PanelChild(item.transform, "ScrollBar").AddComponent<UIScrollBar>();
            p.OptionCards = new[] { "NewClothesTab", "SpringFestivalGiftTab" }.Select(n => PanelChild(p, n).AddComponent<UISprite>()).ToArray();
            PanelButton(p.OptionCards[0].gameObject, p, "Invoke_NewClothes");
            PanelButton(p.OptionCards[1].gameObject, p, "Invoke_SpringFestivalGift");
            p.OptionNamesLabel = p.OptionCards.Select(c => PanelChild(c, "Label")).ToArray();
            p.OptionNamesPic = p.OptionCards.Select(c => PanelChild(c, "Pic")).ToArray();
            var lanterns = Singleton<LanternLogic>.Instance;
            // There is one suit slot per RoleClothesMap entry, matched by position only: with
            // three entries, the children Suit1 to Suit3 on page 0 each get a
            // SuitItemInLanternShop.
            p.SuitItemInLanternShop = lanterns.RoleClothesMap.Select((c, i) =>
            {
                var suit = PanelChild(p.OptionItems[0].transform, "Suit" + (i + 1)).AddComponent<SuitItemInLanternShop>();
                PanelButton(PanelChild(suit, "ExchangeBtn"), suit, "Invoke_ClothesExchange");
                return suit;
            }).ToArray();
            // Gifts follow the same scheme on page 1, from Gift1 upward, one per LanternGiftMap
            // entry. Each gets a GiftAwardLogic whose award icon gets a sprite and whose Num child
            // gets a label.
            p.GiftItemInLanternShop = lanterns.LanternGiftMap.Select((g, i) =>
            {
                var gift = PanelChild(p.OptionItems[1].transform, "Gift" + (i + 1)).AddComponent<GiftInLanternShop>();
                var awards = gift.gameObject.AddComponent<GiftAwardLogic>();
                awards.AwardItem.AddComponent<UISprite>();
                PanelChild(awards.AwardItem.transform, "Num").AddComponent<UILabel>();
                PanelButton(PanelChild(gift, "ExchangeBtn"), gift, "Invoke_GiftExchange");
                return gift;
            }).ToArray();
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
            PanelButton(PanelChild(p, "GetLanternBtn"), p, "Invoke_GetLantern");
        });

        Add<DailyLogPanel>(setup: p =>
        {
            // The cumulative award pop-up starts hidden. The get and double buttons are fields,
            // while the return button is a child.
            p.AddUpAwardPop.SetActive(false);
            PanelButton(p.GetBtn, p, "Invoke_GetTodayAward");
            PanelButton(p.DoubleBtn, p, "Invoke_DoubleTodayAward");
            PanelButton(PanelChild(p.AddUpAwardPop.transform, "CloseBtn"), p, "Invoke_CloseAddUpAwardPop");
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Close");
        });

        Add<QuestionPanelLogic>("QuestionPanel", p =>
        {
            PanelButton(PanelChild(p.RegulationObj.transform, "StartBtn"), p, "Invoke_StartAnswerBtn");
            // Builds three answers by index: for i = 1, the child Answer1 calls Invoke_Answer1 and
            // its label lands in AnswerTxts[1].
            p.AnswerTxts = Enumerable.Range(0, 3).Select(i =>
            {
                var answer = PanelChild(p.AnswerObj.transform, "Answer" + i);
                PanelButton(answer, p, "Invoke_Answer" + i);
                return answer.AddComponent<UILabel>();
            }).ToArray();
            PanelButton(PanelChild(p.MoreChancePop.transform, "YesBtn"), p, "Invoke_MoreAnswerChanceYes");
            PanelButton(PanelChild(p.MoreChancePop.transform, "NoBtn"), p, "Invoke_MoreAnswerChanceNo");
            PanelButton(PanelChild(p, "ReturnBtn"), p, "Invoke_Return");
        });

        var vip = Panel<VipSystemPanelLogic>(ui, "VipSystemPanel", p =>
        {
            // The order here is dash, more HP, plane, the reverse of the start item screen's
            // labels.
            p.VipEverydayGetNums = new[] { "DashNum", "MoreHPNum", "PlaneNum" }.Select(n => PanelChild(p, n).AddComponent<UILabel>()).ToArray();
            // Children makes VipEffect1 to VipEffect4 under the panel.
            p.VIpEffect_Objs = Children(p, "VipEffect", 4);
            PanelButton(PanelChild(p, "BuyBtn"), p, "Invoke_Buy");
            PanelButton(PanelChild(p, "CloseBtn"), p, "Invoke_CloseVipinfoPanel");
        });
        // The VIP panel is hidden after its setup and is opened from the character panel's VipBtn.
        vip.gameObject.SetActive(false);
        // Transform.Find returns null if CharacterPanel/VipBtn is missing, and the gameObject
        // access would then throw.
        PanelButton(ui.transform.Find("CharacterPanel/VipBtn").gameObject, vip, "Invoke_Open");
    }

    /// A start item for sale on the start item screen, priced in gold and gems.
    static BeginItemInShop BeginItem(ItemBeginPanelLogic p, int type)
    {
        // The child is found by the type's name from ItemType, so each start item needs a child
        // with that name.
        var item = PanelChild(p, ItemType.GetNameByType(type)).AddComponent<BeginItemInShop>();
        item.CurItemType = type;
        // Gold is appended before gem, so index 0 of both lists holds gold. The children are
        // GoldIcon, GoldPrice, GemIcon and GemPrice.
        foreach (var currency in new[] { "Gold", "Gem" })
        {
            item.CurrencyIconLst.Add(PanelChild(item, currency + "Icon").AddComponent<UISprite>());
            item.CurrencyValueLst.Add(PanelChild(item, currency + "Price").AddComponent<UILabel>());
        }
        return item;
    }
}
