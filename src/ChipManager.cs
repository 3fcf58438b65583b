using UnityEngine;

/// <summary>
/// Holds the chip needs of the heroes unlocked by chips.
/// </summary>
public class ChipManager : MonoBehaviour
{
    public static ChipManager m_pIns;

    public ChipConfig ConfigInfo { get; private set; }

    void Awake()
    {
        m_pIns = this;
        ConfigInfo = new ChipConfig();
    }
}
