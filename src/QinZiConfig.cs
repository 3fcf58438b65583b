using System.Collections.Generic;

/// <summary>
/// Texts, icons and lottery awards of the parent-and-child mode.
/// </summary>
public class QinZiConfig
{
    public struct GoalDesc
    {
        public string GoalStr;
        public string FinishStr;
    }

    /// <summary>
    /// Who plays a run: Desc1 names the player, Desc2 asks to hand the phone over.
    /// </summary>
    public struct GoalDescUp
    {
        public string Desc1;
        public string Desc2;
    }

    /// <summary>
    /// One reel item of the lottery and the coins and candies it pays.
    /// </summary>
    public struct SlotAward
    {
        public string Desc;
        public int Gold;
        public int Gem;
    }

    public static string RuleDesc = "1.宝宝和爸爸妈妈各跑一局，比谁完成的目标多。\n"
                                  + "2.目标每次随机：收集更多水果，或收集更多数字。\n"
                                  + "3.数量相同时，跑的距离短的一方获胜；距离也相同则宝宝获胜。\n"
                                  + "4.比赛结束后可以抽奖，奖品归获胜的一方。";

    public static IDictionary<QinZiGameTarget, GoalDesc> GoalDescMap = new Dictionary<QinZiGameTarget, GoalDesc>
    {
        {QinZiGameTarget.MOREFRUIT, new GoalDesc {GoalStr = "收集更多的水果", FinishStr = "水果数"}},
        {QinZiGameTarget.MORENUMBER, new GoalDesc {GoalStr = "收集更多的数字", FinishStr = "数字数"}},
    };

    public static IDictionary<QinZiGameTarget, string> GoalIconMap = new Dictionary<QinZiGameTarget, string>
    {
        {QinZiGameTarget.MOREFRUIT, "Icon_Fruit"},
        {QinZiGameTarget.MORENUMBER, "Icon_Number"},
    };

    /// <summary>
    /// Keyed by whether the child plays the run.
    /// </summary>
    public static IDictionary<bool, GoalDescUp> WitchPlayDesMap = new Dictionary<bool, GoalDescUp>
    {
        {true, new GoalDescUp {Desc1 = "宝宝来跑", Desc2 = "请把手机交给宝宝"}},
        {false, new GoalDescUp {Desc1 = "爸爸妈妈来跑", Desc2 = "请把手机交给爸爸妈妈"}},
    };

    /// <summary>
    /// Keyed by whether the child won.
    /// </summary>
    public static IDictionary<bool, string> IsChildWinAbideMap = new Dictionary<bool, string>
    {
        {true, "宝宝赢了！抽到的奖品归宝宝"},
        {false, "爸爸妈妈赢了！抽到的奖品归爸爸妈妈"},
    };

    public static IDictionary<bool, string> WinnerNameMap = new Dictionary<bool, string>
    {
        {true, "宝宝"},
        {false, "爸爸妈妈"},
    };

    /// <summary>
    /// One award for each of the reel's SlotData.ITEM_POS places.
    /// </summary>
    public static SlotAward[] SlotAwards =
    {
        new SlotAward {Desc = "金币×200", Gold = 200},
        new SlotAward {Desc = "糖果×2", Gem = 2},
        new SlotAward {Desc = "金币×500", Gold = 500},
        new SlotAward {Desc = "糖果×5", Gem = 5},
        new SlotAward {Desc = "金币×1000", Gold = 1000},
        new SlotAward {Desc = "糖果×10", Gem = 10},
    };
}
