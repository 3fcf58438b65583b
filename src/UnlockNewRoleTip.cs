/*
 * Sells a hero with one suit as a single pop-up. ShowUnlockNewRolePop merges the two price lists,
 * hands the total to the SuitCharacterPanel given to Init, and stores whether the player's
 * currency covers it. Invoke_BuyRoleAndSuit then takes the panel's enough or not-enough buy path
 * from that flag, so Init must run before the first show.
 */
using System.Linq;

/// <summary>
/// Offers a locked hero together with its second suit, for both prices added up. When the player
/// is short, it says how the shortfall would be met (SuitCharacterPanel.GetCurrencyNotEnoughtStr).
/// </summary>
public class UnlockNewRoleTip : PopTip
{
    public UISprite RoleIcon;
    public UILabel RoleSuitTxt;
    public UILabel SuitEffTxt;
    public UILabel PriceTxt;
    public UILabel NotEnoughTxt;
    SuitCharacterPanel suitCharacterPanel;
    bool enough;

    public void Init(SuitCharacterPanel _suitCharacterPanel)
    {
        suitCharacterPanel = _suitCharacterPanel;
    }

    public void ShowUnlockNewRolePop(int _role, string _roleName, SuitInfo _suitInfo)
    {
        RoleIcon.spriteName = IconTool.GetNewRoleIconName(_role);
        RoleSuitTxt.SetText(_roleName + "的" + _suitInfo.Name);
        SuitEffTxt.SetText(_suitInfo.SpecialEffStr.Replace("X", _suitInfo.ConfigValue.ToString()));
        // A hero that ComputeUnlockNeed prices as null falls back to the unlock price in its role
        // config.
        CurrencyTypeValuePair[] roleNeed = GameRunningData.m_pIns.ComputeUnlockNeed(_role)
            ?? GameRunningData.m_pIns.LoadedHeroInfoMap[_role].RoleConfigInfoObj.UnlockNeedValue;
        // Entries of the same currency are summed: a hero at 30 gems plus a suit at 20 gems gives
        // one gem entry of 50, beside any gold entry.
        CurrencyTypeValuePair[] price = roleNeed.Concat(_suitInfo.CurrencyNeed).GroupBy(p => p.CurrencyType)
            .Select(g => new CurrencyTypeValuePair(g.Key, g.Sum(p => (int)p.CurrencyValue))).ToArray();
        suitCharacterPanel.buyTwoCurrency = price;
        PriceTxt.SetText(string.Join(" ", price.Select(p => (p.CurrencyType == CURRENCY_TYPE.GEM ? "棒棒糖" : "金币") + "X" + p.CurrencyValue)));

        // Only the first currency the player lacks is reported, and the text gives the missing
        // amount, not the full price.
        CurrencyTypeValuePair shortPair = price.FirstOrDefault(p => GameRunningData.m_pIns.CurrencyInfoMap[p.CurrencyType].CurrencyValue < p.CurrencyValue);
        enough = shortPair == null;
        NotEnoughTxt.SetText(enough ? string.Empty : suitCharacterPanel.GetCurrencyNotEnoughtStr(shortPair.CurrencyType,
            shortPair.CurrencyValue - GameRunningData.m_pIns.CurrencyInfoMap[shortPair.CurrencyType].CurrencyValue, false));
        Show(true);
    }

    public void Invoke_BuyRoleAndSuit()
    {
        Show(false);
        if (enough)
        {
            suitCharacterPanel.Invoke_CandyEnoughBuyBtn();
        }
        else
        {
            suitCharacterPanel.Invoke_CandyNotEnoughBuyBtn();
        }
    }
}
