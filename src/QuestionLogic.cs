using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// The quiz: its questions (Resources/XML/Question.xml: Q the question, A the answers split by
/// '|', R the index of the right one) and the answering chances left today.
/// </summary>
public class QuestionLogic
{
    public const int DailyChance = 3;

    public struct Question
    {
        public string Text;
        public string[] Answers;
        public int Right;
    }

    public readonly List<Question> QuestionLst = new List<Question>();

    /// <summary>Whether the character screen's question box is blinking.</summary>
    public bool BoxAnimPlaying;

    QuestionLogic()
    {
        var xml = new XmlDocument();
        xml.LoadXml(Resources.Load<TextAsset>("XML/Question").text);
        foreach (XmlElement element in xml.SelectNodes("Questions/Question"))
        {
            QuestionLst.Add(new Question
            {
                Text = element.GetAttribute("Q"),
                Answers = element.GetAttribute("A").Split('|'),
                Right = int.Parse(element.GetAttribute("R")),
            });
        }
    }

    /// <summary>
    /// Chances left today; each new day starts with DailyChance.
    /// </summary>
    public int RemainChance
    {
        get
        {
            return LocalInfoLogic.m_pIns.GetString("QuestionDate", string.Empty) == ServerTimeManager.Today
                ? LocalInfoLogic.m_pIns.GetInt("QuestionRemainChance", DailyChance) : DailyChance;
        }
        set
        {
            LocalInfoLogic.m_pIns.SetString("QuestionDate", ServerTimeManager.Today);
            LocalInfoLogic.m_pIns.SetInt("QuestionRemainChance", value);
        }
    }
}
