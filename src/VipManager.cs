/*
 * Builds a fixed table of three VIP tiers, keyed 1 to 3, and serves tier lookups. A higher tier
 * raises the coin rate, the free PK and revive counts, the prop time rate, and each award item
 * count, which equals the tier number. Unknown levels, including 0, get a neutral default tier.
 */
using GameLogicNew.ItemLogic;
using System.Collections.Generic;


public class VipManager{
    private IDictionary<int, Vip> configMap;

    public VipManager() {

        if (configMap == null) {

            configMap = new Dictionary<int, Vip>() {
            {1, 
                new Vip(1, 1.2f,0,1,1,1.2f, new Dictionary<int, int>{
                    {ItemType.IBDash,1},
                    {ItemType.IBMoreHP,1},
                    {ItemType.IBPlane,1},
                })
                },
            {2,
                new Vip(2, 1.5f,0,2,2,1.3f, new Dictionary<int, int>{
                    {ItemType.IBDash,2},
                    {ItemType.IBMoreHP,2},
                    {ItemType.IBPlane,2},
                })
            },
            {3,
                new Vip(3, 2f,0,3,3,1.5f, new Dictionary<int, int>{
                    {ItemType.IBDash,3},
                    {ItemType.IBMoreHP,3},
                    {ItemType.IBPlane,3},
                })
            }
        };
        }

    }
    public Vip GetVipByLevel(int _level) {
        // The default argument is a level-0 tier with rates of 1, no free counts and a null
        // AwardMap.
        return configMap.GetValueByKey(_level,new Vip(0,1,1,0,0,1, null));
    }

    public int GetMaxVipLevel() {
        // The count equals the top level only because the keys run 1, 2, 3 without gaps.
        return configMap.Count;
    }
}
