/*
 * Drives the quiz panel by switching among three screen roots, one per QuestionState. The start
 * button either asks for the reward video or opens the more-chance pop when no chance is left.
 * StartAnswer spends a chance, draws a random question and fills the labels, and answer checks the
 * tapped index against it, so StartAnswer must run before any answer button. Chances are read and
 * written through Singleton<QuestionLogic>, which keeps them per day.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The quiz panel: the rules with the chances left; a question after a watched reward video (each
/// costs a chance); the result, a right answer paying RightAwardGems. More chances are bought with
/// gems; when the gems are short the not-enough offer's purchase comes back here (BuyQuesChance).
/// </summary>
public class QuestionPanelLogic : BaseWin
{
    public static QuestionPanelLogic m_pIns;
    const int RightAwardGems = 10;
    const int MoreChanceGems = 20;

    public GameObject RegulationObj, AnswerObj, ResultObj;
    public GameObject MoreChancePop;
    public UILabel RemainChanceTxt;
    public UILabel QuestionTxt;
    public UILabel[] AnswerTxts;
    public UILabel ResultTxt;
    public UILabel TotalGemsTxt;
    public bool BuyQuesChance;
    QuestionLogic.Question curQuestion;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Sets the gem label now, and the handler added here updates it on every later change; each
    /// call adds one more handler.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (int _value) => { TotalGemsTxt.SetText(_value); };
    }

    /// <summary>
    /// Exactly one screen root stays active, and any state change also closes the more-chance pop.
    /// </summary>
    public void ChangeQuestionStateShow(QuestionConstStruct.QuestionState _state)
    {
        RegulationObj.SetActive(_state == QuestionConstStruct.QuestionState.REGULATION);
        AnswerObj.SetActive(_state == QuestionConstStruct.QuestionState.ANSWER);
        ResultObj.SetActive(_state == QuestionConstStruct.QuestionState.RESULT);
        MoreChancePop.SetActive(false);
    }

    public void UpdateRemainChance()
    {
        RemainChanceTxt.SetText(Singleton<QuestionLogic>.Instance.RemainChance);
    }

    public void Invoke_StartAnswerBtn()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        // RemainChance returns DailyChance on a new day, so a count of zero left from yesterday
        // still leads to the video.
        if (Singleton<QuestionLogic>.Instance.RemainChance > 0)
        {
            ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvQuestionStart);
        }
        else
        {
            MoreChancePop.SetActive(true);
        }
    }

    public void StartAnswer()
    {
        QuestionLogic logic = Singleton<QuestionLogic>.Instance;
        // The decrement reads today's count and writes it back stamped with today's date, for
        // example 3 becomes 2.
        logic.RemainChance--;
        UpdateRemainChance();
        // The integer Random.Range excludes its maximum, so a list of 5 questions gives an index
        // from 0 to 4.
        curQuestion = logic.QuestionLst[Random.Range(0, logic.QuestionLst.Count)];
        QuestionTxt.SetText(curQuestion.Text);
        for (int i = 0; i < AnswerTxts.Length; i++)
        {
            // Labels past the question's answers are blanked so earlier text doesn't linger; two
            // answers on three labels leave the third empty.
            AnswerTxts[i].SetText(i < curQuestion.Answers.Length ? curQuestion.Answers[i] : string.Empty);
        }
        ChangeQuestionStateShow(QuestionConstStruct.QuestionState.ANSWER);
    }

    public void Invoke_Answer0() { answer(0); }
    public void Invoke_Answer1() { answer(1); }
    public void Invoke_Answer2() { answer(2); }

    void answer(int _index)
    {
        if (_index == curQuestion.Right)
        {
            GameRunningData.m_pIns.UpdateGem(RightAwardGems);
            ResultTxt.SetText("回答正确！奖励棒棒糖X" + RightAwardGems);
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
        }
        else
        {
            ResultTxt.SetText("回答错误，正确答案是：" + curQuestion.Answers[curQuestion.Right]);
            SoundController.m_pIns.PlaySoundByName("Button", false);
        }
        ChangeQuestionStateShow(QuestionConstStruct.QuestionState.RESULT);
    }

    /// <summary>
    /// Buys DailyChance more chances with gems.
    /// </summary>
    public void Invoke_MoreAnswerChanceYes()
    {
        CurrencyTypeValuePair cost = new CurrencyTypeValuePair(CURRENCY_TYPE.GEM, MoreChanceGems);
        // When gems are short, only the flag is set, while the pop stays open and the chances are
        // unchanged.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(cost))
        {
            BuyQuesChance = true;
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(cost);
        // The sum is written back for today, so 0 chances left becomes 3 for 20 gems.
        Singleton<QuestionLogic>.Instance.RemainChance += QuestionLogic.DailyChance;
        UpdateRemainChance();
        MoreChancePop.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
    }

    public void Invoke_MoreAnswerChanceNo()
    {
        MoreChancePop.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }

    public void Invoke_Return()
    {
        UILogic.m_pIns.BringLastPanelIn();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
