/// <summary>
/// Names of the panels that UILogic brings in.
/// </summary>
public class UIEnum
{
    public enum PANEL_NAME
    {
        /// <summary>
        /// INIT_PANEL must stay first: as value 0 it is what UILogic.CurPanelName holds before any
        /// BringIn, so Init's BringIn(INIT_PANEL) hides nothing and only shows it.
        /// </summary>
        INIT_PANEL,
        MAIN_PANEL,
        PAUSE_PANEL,
        FINISH_PANEL,
        CHARACTER_PANEL,
        ITEMBEGIN_PANEL,
        UPGRADE_PANEL,
        POWERUPS_PANEL,
        RANK_PANEL,
        RANKDETAIL_PANEL,
        DAILYLOG_PANEL,
        QUESTION_PANEL,
        LANTERNSHOPPANEL,
        PKENTERANCEPANEL,
        PKTREEVIEWPANEL,
        PKLOSEORGIVEUPPANEL,
        QINZI_PANEL,
        QINZIRESULT_PANEL,
        OPTION_PANEL,
        VIPSYSTEM_PANEL,
    }
}
