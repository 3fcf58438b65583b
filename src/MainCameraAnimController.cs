using UnityEngine;

/// <summary>
/// The end of the opening camera move: the run truly starts.
/// </summary>
public class MainCameraAnimController : MonoBehaviour
{
    public static MainCameraAnimController m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }

    public void StartGameTruly()
    {
        GameUIController.m_pIns.RealStartGame();
    }
}
