using System.Collections.Generic;
using System.Linq;

/// <summary>
/// What lanterns buy in the lantern shop: the suits whose config asks for lanterns, and the
/// spring festival gifts (lanterns needed, awards). Gifts in ExOneTimesGift are given once only.
/// </summary>
public class LanternLogic
{
    public struct RoleClothes
    {
        public int RoleNum;
        public int SuitNum;
        public int LanternNeed;
    }

    public List<RoleClothes> RoleClothesMap { get; private set; }

    public readonly List<KeyValuePair<int, IDictionary<ChipType, int>>> LanternGiftMap = new List<KeyValuePair<int, IDictionary<ChipType, int>>>
    {
        new KeyValuePair<int, IDictionary<ChipType, int>>(10, new Dictionary<ChipType, int> { { ChipType.Coin, 5000 } }),
        new KeyValuePair<int, IDictionary<ChipType, int>>(30, new Dictionary<ChipType, int> { { ChipType.Gem, 50 } }),
        new KeyValuePair<int, IDictionary<ChipType, int>>(80, new Dictionary<ChipType, int> { { ChipType.Coin, 20000 }, { ChipType.Gem, 100 } }),
    };

    public readonly List<int> ExOneTimesGift = new List<int> { 2 };

    /// <summary>
    /// The lanterns held when the current run started.
    /// </summary>
    public int curRuningLanternNums;

    public LanternLogic()
    {
        RoleClothesMap = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap.Values
            .Where(s => s.LanternNeed > 0)
            .Select(s => new RoleClothes { RoleNum = s.RoleType, SuitNum = s.SuitNumber, LanternNeed = s.LanternNeed })
            .ToList();
    }
}
