/// <summary>
/// The quiz's constants.
/// </summary>
public class QuestionConstStruct
{
    /// <summary>
    /// What the quiz panel shows: the rules, a question, the result.
    /// </summary>
    public enum QuestionState
    {
        REGULATION,
        ANSWER,
        RESULT,
    }
}
