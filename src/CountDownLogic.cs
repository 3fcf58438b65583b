using UnityEngine;

/// <summary>
/// The count before play goes on: "GO!" at a run's start, and 3, 2, 1 after a revive, which then
/// unpauses the game.
/// </summary>
public class CountDownLogic : MonoBehaviour
{
    public static CountDownLogic m_pIns = null;
    public int CountDownSeconds = 3;
    public UILabel CountDownTxt;
    private float remain;
    private bool counting;

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        Reset();
        CountDownTxt.SetText("GO!");
        Invoke("clear", 1f);
    }

    public void CountDownStart()
    {
        Reset();
        counting = true;
        remain = CountDownSeconds;
        CountDownTxt.SetText(CountDownSeconds);
    }

    public void Reset()
    {
        CancelInvoke();
        counting = false;
        clear();
    }

    private void clear()
    {
        CountDownTxt.SetText(string.Empty);
    }

    void Update()
    {
        if (!counting) return;
        remain -= Time.deltaTime;
        if (remain > 0f)
        {
            CountDownTxt.SetText((int)System.Math.Ceiling(remain));
            return;
        }
        Reset();
        GameUIController.m_pIns.PauseGame(false);
    }
}
