using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panel framework: panels registered by name, the shown panel and the back stack of the
/// panels to return to.
/// </summary>
public class UILogic : MonoBehaviour
{
    public static UILogic m_pIns;

    static readonly Dictionary<PANEL_NAME, string> panelObjNames = new Dictionary<PANEL_NAME, string>
    {
        {PANEL_NAME.INIT_PANEL, "InitPanel"}, {PANEL_NAME.MAIN_PANEL, "MainPanel"},
        {PANEL_NAME.PAUSE_PANEL, "PausePanel"}, {PANEL_NAME.FINISH_PANEL, "FinishPanel"},
        {PANEL_NAME.CHARACTER_PANEL, "CharacterPanel"}, {PANEL_NAME.ITEMBEGIN_PANEL, "ItemBeginPanel"},
        {PANEL_NAME.UPGRADE_PANEL, "UpgradePanel"}, {PANEL_NAME.POWERUPS_PANEL, "PowerupsPanel"},
        {PANEL_NAME.RANK_PANEL, "RankPanel"}, {PANEL_NAME.RANKDETAIL_PANEL, "RankDetailPanel"},
        {PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel"}, {PANEL_NAME.QUESTION_PANEL, "QuestionPanel"},
        {PANEL_NAME.LANTERNSHOPPANEL, "LanternShopPanel"}, {PANEL_NAME.PKENTERANCEPANEL, "PKEntrancePanel"},
        {PANEL_NAME.PKTREEVIEWPANEL, "PKTreeViewPanel"}, {PANEL_NAME.PKLOSEORGIVEUPPANEL, "PKLoseOrGiveUpPanel"},
        {PANEL_NAME.QINZI_PANEL, "QinZiPanel"}, {PANEL_NAME.QINZIRESULT_PANEL, "QinZiResultPanel"},
        {PANEL_NAME.OPTION_PANEL, "OptionPanel"}, {PANEL_NAME.VIPSYSTEM_PANEL, "VipSystemPanel"},
    };

    readonly Dictionary<PANEL_NAME, GameObject> panelMap = new Dictionary<PANEL_NAME, GameObject>();
    readonly Stack<PANEL_NAME> lastPanels = new Stack<PANEL_NAME>();
    GameObject qzLotteryPanel;

    public Transform PopPackageRootTrans;
    /// <summary>The run's item timer bars.</summary>
    public GameObject ItemProgress;
    /// <summary>The guest login button, shown when the server allows guest accounts.</summary>
    public GameObject YKLoginBtn;
    /// <summary>Set for the Tencent build, whose options show the YSDK login.</summary>
    public bool isTencentChannel;

    public PANEL_NAME CurPanelName { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>Registers the scene's panels, hides them and brings the title panel in.</summary>
    public void Init()
    {
        foreach (var pair in panelObjNames)
        {
            GameObject panel = find(pair.Value);
            if (panel != null && !panelMap.ContainsKey(pair.Key))
            {
                panelMap[pair.Key] = panel;
                panel.SetActive(false);
            }
        }
        lastPanels.Clear();
        BringIn(PANEL_NAME.INIT_PANEL);
    }

    /// <summary>
    /// Registers a panel once: the scene's object of that name, else Resources/Panel/_objName.
    /// </summary>
    public void RegistPanel(PANEL_NAME _name, string _objName)
    {
        if (panelMap.ContainsKey(_name))
        {
            return;
        }
        GameObject panel = findOrLoad(_objName);
        panelMap[_name] = panel;
        panel.SetActive(_name == CurPanelName);
    }

    /// <summary>A panel under this object, shown or hidden, else a shown one in the scene.</summary>
    GameObject find(string _objName)
    {
        Transform child = transform.Find(_objName);
        return child != null ? child.gameObject : GameObject.Find(_objName);
    }

    GameObject findOrLoad(string _objName)
    {
        GameObject obj = find(_objName);
        if (obj == null)
        {
            obj = (GameObject)Instantiate(Resources.Load<GameObject>("Panel/" + _objName));
            obj.name = _objName;
            obj.transform.parent = transform;
        }
        return obj;
    }

    public void BringIn(PANEL_NAME _name)
    {
        GameObject panel;
        if (_name != CurPanelName && panelMap.TryGetValue(CurPanelName, out panel))
        {
            panel.SetActive(false);
        }
        CurPanelName = _name;
        if (panelMap.TryGetValue(_name, out panel))
        {
            panel.SetActive(true);
        }
    }

    /// <summary>Remembers a panel to come back to.</summary>
    public void PushPanel(PANEL_NAME _name)
    {
        lastPanels.Push(_name);
    }

    public void BringLastPanelIn()
    {
        if (lastPanels.Count > 0)
        {
            BringIn(lastPanels.Pop());
        }
    }

    /// <summary>Forgets the last remembered panel without showing it.</summary>
    public void ExPanel()
    {
        if (lastPanels.Count > 0)
        {
            lastPanels.Pop();
        }
    }

    public void EndGameOpenPanel()
    {
        BringIn(PANEL_NAME.FINISH_PANEL);
    }

    public void GameEndOpenUI()
    {
        HideItemProgress();
    }

    public void HideItemProgress()
    {
        ItemProgress.SetActive(false);
    }

    public void ShowYKLoginBtn()
    {
        YKLoginBtn.SetActive(GameUIController.realYouke == 1);
    }

    /// <summary>Asks the device for a guest login; the answer comes back to OnYKLoginResult.</summary>
    public void Invoke_YKLogin()
    {
        ((PayThreeNet)ALBERIXManager.sharedInstance.payInfo).YKLogin(gameObject.name, "OnYKLoginResult");
    }

    void OnYKLoginResult(string _result)
    {
        UserAccount.Instance.OnLoginResult(_result);
        YKLoginBtn.SetActive(false);
    }

    /// <summary>The parent-child lottery slot panel, made once and hidden.</summary>
    public GameObject GetQZLotteryPanel()
    {
        if (qzLotteryPanel == null)
        {
            qzLotteryPanel = findOrLoad("QZLotteryPanel");
            qzLotteryPanel.SetActive(false);
        }
        return qzLotteryPanel;
    }
}
