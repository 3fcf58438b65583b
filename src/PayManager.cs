using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's side of buying with money: starts a purchase on the pay channel (ALBERIXManager)
/// and, once it is paid, gives what was bought and shows it; an unpaid purchase shows the failure
/// and gives nothing.
/// </summary>
public class PayManager : MonoBehaviour
{
    public static PayManager m_pIns;

    /// <summary>
    /// The currency packs: the currency and amount each gives.
    /// </summary>
    public readonly IDictionary<PayType, KeyValuePair<CURRENCY_TYPE, int>> ShopItemMap = new Dictionary<PayType, KeyValuePair<CURRENCY_TYPE, int>>
    {
        { PayType.Item9, new KeyValuePair<CURRENCY_TYPE, int>(CURRENCY_TYPE.GEM, 20) },
        { PayType.Item10, new KeyValuePair<CURRENCY_TYPE, int>(CURRENCY_TYPE.GEM, 100) },
        { PayType.Item11, new KeyValuePair<CURRENCY_TYPE, int>(CURRENCY_TYPE.GEM, 150) },
        { PayType.Item16, new KeyValuePair<CURRENCY_TYPE, int>(CURRENCY_TYPE.GOLD, 80000) },
        { PayType.Item17, new KeyValuePair<CURRENCY_TYPE, int>(CURRENCY_TYPE.GEM, 250) },
    };

    /// <summary>
    /// The packages' gold and candies: free, special offer, super, over-value, and one day of the
    /// week card.
    /// </summary>
    public readonly IDictionary<PayType, int[]> PackageMap = new Dictionary<PayType, int[]>
    {
        { PayType.Item1, new[] { 2000, 10 } },
        { PayType.Item2, new[] { 5000, 20 } },
        { PayType.Item3, new[] { 18000, 100 } },
        { PayType.Item4, new[] { 80000, 250 } },
        { PayType.Item5, new[] { 30000, 100 } },
    };

    static readonly PayType[] vipTiers = { PayType.Item31, PayType.Item32, PayType.Item33 };

    /// <summary>
    /// Set when a purchase is paid; the success tip clears it on closing.
    /// </summary>
    public bool purchaseSuccess;

    /// <summary>
    /// The VIP tiers the store has handed back by a restore.
    /// </summary>
    readonly HashSet<int> restoredTiers = new HashSet<int>();

    private SpecialOfferPackageTip _specialOfferPackageTipObj;

    public SpecialOfferPackageTip specialOfferPackageTipObj
    {
        get
        {
            if (null == _specialOfferPackageTipObj)
            {
                _specialOfferPackageTipObj = PopPackageLogic.m_pIns.RegistTip<SpecialOfferPackageTip>("SpecialOfferPackageTip");
            }
            return _specialOfferPackageTipObj;
        }
    }

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        foreach (PayType _tier in vipTiers)
        {
            ALBERIXManager.sharedInstance.AddRestoreProductCallback(ALBERIXManager.sharedInstance.payInfo[_tier].id,
                _item => m_pIns.restoredTiers.Add(_item.index));
        }
    }

    /// <summary>
    /// Buys one product; _success and _failed are told the result after the game has handled it.
    /// </summary>
    public void callPluginPurchase(PayType _payType, EventResultWithPayItem _success = null, EventResultWithPayItem _failed = null)
    {
        PopPackageLogic.m_pIns.ShowBuyingPop();
        ALBERIXManager.sharedInstance.BuyItemTrigger((int)_payType, _item =>
        {
            PopPackageLogic.m_pIns.HideBuyingPop();
            purchaseSuccess = true;
            deliver(_payType);
            if (_success != null)
            {
                _success(_item);
            }
        }, _item =>
        {
            PopPackageLogic.m_pIns.HideBuyingPop();
            PopPackageLogic.m_pIns.ShowFailureBuy();
            if (_failed != null)
            {
                _failed(_item);
            }
        });
    }

    void deliver(PayType _payType)
    {
        switch (_payType)
        {
            case PayType.Item2:
                AcceptPurchaseItem(_payType);
                specialOfferPackageTipObj.OnBought();
                break;
            case PayType.Item3:
                AcceptPurchaseItem(_payType);
                PopPackageLogic.m_pIns.GetSuperPackage();
                break;
            case PayType.Item4:
                AcceptPurchaseItem(_payType);
                PopPackageLogic.m_pIns.GetOverValuePackage();
                break;
            case PayType.Item5:
                PopPackageLogic.m_pIns.GetMonthPackage();
                break;
            case PayType.Item100:
                foreach (HeroInfoBase _hero in GameRunningData.m_pIns.LoadedHeroInfoMap.Values)
                {
                    if (_hero.RoleRunningInfoObj.HeroState < HERO_STATE.ACTIVE)
                    {
                        _hero.RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
                    }
                }
                PopPackageLogic.m_pIns.GetAllHeroPackage();
                break;
            case PayType.Item30:
                CharacterPanelLogic.m_pIns.BuyIconFaceSuccess();
                PopPackageLogic.m_pIns.BuyPreferencePackageSuccess();
                break;
            case PayType.Item15:
                GameRunningData.m_pIns.UpgradeRoleToMax(CharacterPanelLogic.m_pIns.PreSeeRoleType);
                CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
                break;
            case PayType.Item31:
            case PayType.Item32:
            case PayType.Item33:
                Singleton<VipRunningData>.Instance.UpdateVipLevel();
                PopPackageLogic.m_pIns.ShowVipUpgradeSuccess();
                break;
            default:
                AcceptPurchaseItem(_payType);
                KeyValuePair<CURRENCY_TYPE, int> _pack = ShopItemMap[_payType];
                PopPackageLogic.m_pIns.ShowSuccessBuy(_pack.Key, _pack.Value, _pack.Key == CURRENCY_TYPE.GOLD ? 0 : 1);
                break;
        }
    }

    /// <summary>
    /// Gives what a product holds: a pack's currency, or a package's gold and candies.
    /// </summary>
    public void AcceptPurchaseItem(PayType _payType)
    {
        KeyValuePair<CURRENCY_TYPE, int> _pack;
        if (ShopItemMap.TryGetValue(_payType, out _pack))
        {
            if (_pack.Key == CURRENCY_TYPE.GOLD)
            {
                GameRunningData.m_pIns.UpdateGold(_pack.Value);
            }
            else
            {
                GameRunningData.m_pIns.UpdateGem(_pack.Value);
            }
            return;
        }
        GameRunningData.m_pIns.UpdateGold(PackageMap[_payType][0]);
        GameRunningData.m_pIns.UpdateGem(PackageMap[_payType][1]);
    }

    /// <summary>
    /// Gives items: item type to count.
    /// </summary>
    public void AcceptPurchaseItem(IDictionary<int, int> _itemMap)
    {
        foreach (KeyValuePair<int, int> _pair in _itemMap)
        {
            ItemClassManager.m_pIns.GetItem(_pair.Key, _pair.Value, false);
        }
    }

    public void Invoke_BuySuperPackage()
    {
        callPluginPurchase(PayType.Item3);
    }

    public void Invoke_BuyOverValuePackage()
    {
        callPluginPurchase(PayType.Item4);
    }

    public void Invoke_BuyMonthPackage()
    {
        callPluginPurchase(PayType.Item5);
    }

    /// <summary>
    /// After the success tip closes, the character panel shows the roles as they now stand.
    /// </summary>
    public void ShowBuyRoleSuccess()
    {
        CharacterPanelLogic.m_pIns.RefreshUpdateAndUnlockState();
    }

    /// <summary>
    /// True when every VIP tier the player holds has come back from the store's restore.
    /// </summary>
    public bool IsAllItemsRestored()
    {
        for (int i = 0; i < Singleton<VipRunningData>.Instance.CurVipLevel; i++)
        {
            if (!restoredTiers.Contains((int)vipTiers[i]))
            {
                return false;
            }
        }
        return true;
    }
}
