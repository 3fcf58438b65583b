// SCAFFOLD: declared so that the build can bind; the owner issue writes the real members.
using UnityEngine;

public class MainPanelLogic : MonoBehaviour
{
    public static MainPanelLogic m_pIns;

    void Awake()
    {
        m_pIns = this;
    }
}
