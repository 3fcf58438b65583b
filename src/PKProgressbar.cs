// SCAFFOLD: declared so that the build can bind; the owner issue writes the real members.
using UnityEngine;

public class PKProgressbar : MonoBehaviour
{
    public static PKProgressbar m_pIns;

    void Awake()
    {
        m_pIns = this;
    }
}
