// SCAFFOLD: declared so that the build can bind; the owner issue writes the real members.
using UnityEngine;

public class PKEntrancePanelLogic : MonoBehaviour
{
    public static PKEntrancePanelLogic m_pIns;

    void Awake()
    {
        m_pIns = this;
    }
}
