/*
 * Shows and performs the level upgrade of the hero previewed on the character panel.
 * Invoke_UpgradeRole charges the price unless the tutorial forced the step, raises the level, then
 * redraws through refresh. The tutorial branches hand control back to TutorialDialogManager, and
 * panel moves go through UILogic's back stack.
 */
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// Raises the previewed hero's level for its price. In the tutorial the upgrade is forced: the
/// finger points at the button and the first upgrade is free.
/// </summary>
public class UpgradePanelLogic : BaseWin
{
    public static UpgradePanelLogic m_pIns;

    public UILabel HeroNameTxt;
    public UILabel CurLevelTxt;
    public UILabel PriceTxt;
    public GameObject UpgradeBtn;
    public GameObject MaxLevelObj;

    private int role;

    void Awake()
    {
        m_pIns = this;
    }

    public void InitShow()
    {
        // The role is read once here; if the preview changes later, this panel upgrades the old
        // role until InitShow runs again.
        role = CharacterPanelLogic.m_pIns.PreSeeRoleType;
        CharacterManager.m_pIns.ShowCurHeroModel(role);
        CharacterManager.m_pIns.ChangeModel();
        refresh();
    }

    CurrencyTypeValuePair[] upgradeNeed
    {
        // Level and price both follow the HP property only; the price is asked for anew on each
        // read.
        get { return GameRunningData.m_pIns.GetUpgradeNeed(role, RolePropertyType.HP); }
    }

    void refresh()
    {
        HeroNameTxt.SetText(RolePropertyManager.m_pIns.GetRoleName(role));
        CurLevelTxt.SetText("LV:" + GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.GetPropertyCurLevel(RolePropertyType.HP));
        bool max = GameRunningData.m_pIns.RoleLevelMax(role);
        UpgradeBtn.SetActive(!max);
        MaxLevelObj.SetActive(max);
        if (!max)
        {
            // Only the first price entry is shown, and it is read only below the cap.
            PriceTxt.SetText(upgradeNeed[0].CurrencyValue);
        }
    }

    public void Invoke_UpgradeRole()
    {
        if (GameRunningData.m_pIns.RoleLevelMax(role))
        {
            return;
        }
        bool forced = Singleton<PowerupLogic>.Instance.IsForceUpgradeRole;
        // The forced tutorial upgrade neither checks nor takes currency, which makes it free.
        if (!forced)
        {
            CurrencyTypeValuePair[] need = upgradeNeed;
            if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(need))
            {
                return;
            }
            GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(need);
        }
        GameRunningData.m_pIns.LoadedHeroInfoMap[role].RoleRunningInfoObj.UpgradeProperty(RolePropertyType.HP);
        RoleModel.m_pIns.ShowSpecialEffect();
        CharacterManager.m_pIns.ResetFullSee();
        // Checked after the upgrade, so the wing and the max-level pop come once, on the step that
        // reaches the cap.
        if (GameRunningData.m_pIns.RoleLevelMax(role))
        {
            CharacterManager.m_pIns.ShowHeroWing();
            PopPackageLogic.m_pIns.ShowMaxLevel();
        }
        refresh();

        if (forced)
        {
            // Cleared before the dialog moves on, so later upgrades are charged again.
            Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = false;
            TutorialDialogManager.m_pIns.ResetForceClick();
            TutorialDialogManager.m_pIns.TutorialDialogLogic(-1);
        }
    }

    /// <summary>
    /// true points the finger at the upgrade button; false ends the step and goes on to the
    /// power-ups with the next dialog.
    /// </summary>
    public void ForceUpgradeRole(bool _force)
    {
        if (_force)
        {
            Singleton<PowerupLogic>.Instance.IsForceUpgradeRole = true;
            TutorialDialogManager.m_pIns.ForceClick(UpgradeBtn.transform.localPosition, "FingerAnim");
        }
        else
        {
            Invoke_Powerups();
            TutorialDialogManager.m_pIns.TutorialDialogLogic(-1);
        }
    }

    public void Invoke_Powerups()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
        // Pushed so that returning from the power-ups brings the upgrade panel back.
        UILogic.m_pIns.PushPanel(PANEL_NAME.UPGRADE_PANEL);
        PowerupsPanelLogic.m_pIns.InitShow();
        PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);
    }

    public void Invoke_Return()
    {
        CharacterManager.m_pIns.ResetModel();
        UILogic.m_pIns.BringLastPanelIn();
        // Checked after BringLastPanelIn, so the character panel's effect and unlock view are
        // redone only when it is the panel returned to.
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL)
        {
            CharacterPanelLogic.m_pIns.ShowEffect();
            CharacterPanelLogic.m_pIns.ShowUnlockPanel(role);
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
