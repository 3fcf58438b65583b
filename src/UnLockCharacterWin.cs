using UnityEngine;

/// <summary>
/// The window that sells a locked hero for its unlock price; when the player is short, it offers
/// the gem exchange or a candy pack instead.
/// </summary>
public class UnLockCharacterWin : MonoBehaviour
{
    public static UnLockCharacterWin m_pInstance;

    public UILabel RoleNameTxt;
    public UILabel PriceTxt;
    public UISprite PriceIcon;
    public GameObject EnoughObj;
    public GameObject NotEnoughObj;
    public UILabel NotEnoughTxt;

    /// <summary>The hero being bought with a paid purchase.</summary>
    public int curBuyRoleIndex;
    public bool buyRoleIAP;
    public int gameBuyRoleIndex;
    private bool _gameBuyRole;
    private int role;

    /// <summary>
    /// True once after a hero was bought away from the character screen, which then opens on it.
    /// </summary>
    public bool gameBuyRole
    {
        get
        {
            bool result = _gameBuyRole;
            _gameBuyRole = false;
            return result;
        }
    }

    void Awake()
    {
        m_pInstance = this;
        gameObject.SetActive(false);
    }

    public void OnEnter(int _roleType)
    {
        // A hero that no chips unlock (the iron-face hero) is sold only in its pack.
        CurrencyTypeValuePair[] need = GameRunningData.m_pIns.ComputeUnlockNeed(_roleType);
        if (need == null)
        {
            CharacterPanelLogic.m_pIns.Invoke_OpenIconFacePackage();
            return;
        }
        role = _roleType;
        SuitCharacterPanel.m_pInstance.SwitchRole(_roleType);
        RoleNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(_roleType));

        // The last price entry is the one shown, as on the character panel.
        CurrencyTypeValuePair price = need[need.Length - 1];
        PriceTxt.SetText(price.CurrencyValue);
        PriceIcon.spriteName = price.CurrencyType == CURRENCY_TYPE.GEM ? "Icon_Candy" : "Icon_Gold";

        bool enough = GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnoughNoPop(need);
        EnoughObj.SetActive(enough);
        NotEnoughObj.SetActive(!enough);
        if (!enough)
        {
            NotEnoughTxt.SetText(SuitCharacterPanel.m_pInstance.GetCurrencyNotEnoughtStr(price.CurrencyType, price.CurrencyValue, true));
        }
        gameObject.SetActive(true);
    }

    public void OnExit()
    {
        gameObject.SetActive(false);
    }

    public void Invoke_BuyRole()
    {
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {
            _gameBuyRole = true;
            gameBuyRoleIndex = role;
        }
        SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleEnough();
        afterBuy();
    }

    /// <summary>Takes the offered exchange or candy pack.</summary>
    public void Invoke_BuyRoleNotEnough()
    {
        buyRoleIAP = true;
        SuitCharacterPanel.m_pInstance.Invoke_BuyNewRoleNotEnough();
        afterBuy();
    }

    void afterBuy()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.ShowUnlockPanel(role);
        }
        OnExit();
    }
}
