/*
 * Holds one VIP tier's benefits, filled only through its constructor by VipManager. The 4Show
 * properties subtract 1 from the stored rates for display, so a coin rate of 1.2 shows as 0.2.
 * AwardMap maps item types to counts and is null in VipManager's level-0 default.
 */
using GameLogicNew.ItemLogic;
using System.Collections.Generic;

/// <summary>
///代表一个VIP等级的信息 
/// </summary>
public struct Vip {
    /// <summary>
    /// 当前Vip等级
    /// </summary>
    public int CurVipLevel;

    /// <summary>
    /// 金币加成（60固定值）
    /// </summary>   
    public float UPCoinRate;

    /// <summary>
    /// 钻石加成（20固定值）
    /// </summary>
    public float UPGemRate;

    /// <summary>
    /// PK免费次数
    /// </summary>
    public int PKFreeCount;

    /// <summary>
    /// 死亡复活免费次数
    /// </summary>
    public int ReviveFreeCount;

	/// <summary>
	/// 开通毕业礼包得到对应个数
	/// </summary>
    public IDictionary<int, int> AwardMap;

    public Vip(int _lv, float _coinRate, float _gemRate,int _pkCount,int _reviveCount,float _exTime, IDictionary<int,int> _map) {
        CurVipLevel = _lv;
        UPCoinRate = _coinRate;
        UPGemRate = _gemRate;
        PKFreeCount = _pkCount;
        ReviveFreeCount = _reviveCount;
        // PropExTimeLongRate is declared after the properties, but a struct constructor must still
        // assign it with the other fields.
        PropExTimeLongRate = _exTime;
        AwardMap = _map;
    }


    public float UPCoinRate4Show {
        get { return UPCoinRate - 1.0f; }
    }

    public float PropExTimeLongRate4Show {
        get { return PropExTimeLongRate - 1.0f; }
    }

    public float PropExTimeLongRate;
}
