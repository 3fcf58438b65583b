using UnityEngine;

/// <summary>
/// The run's score multiple: each full fever of coins raises it by one, up to MaxMultiply.
/// </summary>
public class ScoreMultipleLogic : MonoBehaviour
{
    public static ScoreMultipleLogic m_pIns = null;
    public int FeverMax = 30;
    public int MaxMultiply = 5;
    public UILabel MultiplyTxt;
    public int Multiply { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ResetMultiply();
    }

    public void AddMultiply()
    {
        Multiply = Mathf.Min(MaxMultiply, Multiply + 1);
        MultiplyTxt.SetText("x" + Multiply);
    }

    public void ResetMultiply()
    {
        Multiply = 1;
        MultiplyTxt.SetText("x1");
    }
}
