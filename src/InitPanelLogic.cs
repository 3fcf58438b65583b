using System;
using UnityEngine;

/// <summary>
/// The title panel: the start button into the character screen, a column of mode buttons, and
/// the two daily video rewards (1000 coins, 5 candy) with their cooldowns.
/// </summary>
public class InitPanelLogic : BaseWin
{
    public static InitPanelLogic m_pIns;

    /// <summary>Shown when today's videos of a reward are used up.</summary>
    public GameObject timesNoUI;
    /// <summary>True while a reward's cooldown may run; its button waits until it ends.</summary>
    public bool CountDownIng1 = true;
    public bool CountDownIng2 = true;
    public UILabel Gold1000Txt;
    public UILabel Gem5Txt;

    public GameObject QinZiBtn;
    /// <summary>The mode buttons, top to bottom; the shown ones are stacked without gaps.</summary>
    public GameObject[] StepBtns;
    public float StepBtnSpace = 110f;
    public UITweener[] OpenTweens;

    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        ShowTutorHidQinZi(!TutorialManager.m_pIns.m_Enable);
        // A new player's tutorial opens with its first dialogs on the title.
        if (TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.DialogIndex == 0)
        {
            TutorialDialogManager.m_pIns.TutorialDialogLogic(0);
        }
    }

    void Update()
    {
        if (CountDownIng1)
        {
            CountDownIng1 = refreshAdv(Gold1000Txt, "Gold1000_CD_EndTime", IncentiveVideoAdvId.AdvGold1000);
        }
        if (CountDownIng2)
        {
            CountDownIng2 = refreshAdv(Gem5Txt, "Gem5_CD_EndTime", IncentiveVideoAdvId.AdvGem5);
        }
    }

    /// <summary>
    /// Shows the seconds left of the cooldown, or once it is over the videos left today; returns
    /// whether the cooldown still runs.
    /// </summary>
    bool refreshAdv(UILabel _txt, string _endTimeKey, IncentiveVideoAdvId _id)
    {
        string endTime = LocalInfoLogic.m_pIns.GetString(_endTimeKey, string.Empty);
        if (endTime != string.Empty)
        {
            TimeSpan left = DateTime.Parse(endTime) - DateTime.Now;
            if (left > TimeSpan.Zero)
            {
                _txt.SetText((int)Math.Ceiling(left.TotalSeconds) + "s");
                return true;
            }
        }
        _txt.SetText(ALBERIXManager.sharedInstance.GetAdvTimeAndMax(_id));
        return false;
    }

    public void Invoke_AdvGold1000()
    {
        if (!CountDownIng1)
        {
            ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvGold1000);
        }
    }

    public void Invoke_AdvGem5()
    {
        if (!CountDownIng2)
        {
            ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvGem5);
        }
    }

    public void Invoke_StartGame()
    {
        CharacterPanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        CharacterPanelLogic.m_pIns.ShowEffect();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_Option()
    {
        UILogic.m_pIns.BringIn(PANEL_NAME.OPTION_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    /// <summary>The parent-child mode button is hidden during the tutorial.</summary>
    public void ShowTutorHidQinZi(bool _show)
    {
        QinZiBtn.SetActive(_show);
        UpdateStepBtnPos();
    }

    public void UpdateStepBtnPos()
    {
        int row = 0;
        for (int i = 0; i < StepBtns.Length; i++)
        {
            if (StepBtns[i].activeSelf)
            {
                StepBtns[i].transform.localPosition = new Vector3(0f, -row * StepBtnSpace, 0f);
                row++;
            }
        }
    }

    /// <summary>Plays the buttons' slide-in.</summary>
    public void OpenTween()
    {
        for (int i = 0; i < OpenTweens.Length; i++)
        {
            OpenTweens[i].ResetToBeginning();
            OpenTweens[i].PlayForward();
        }
    }
}
