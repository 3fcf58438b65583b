using UnityEngine;

/// <summary>
/// Keeps the chest monster the hero is coming to, the one its weapons strike.
/// </summary>
public class ChestMonsterLogicManager : MonoBehaviour
{
    public static ChestMonsterLogicManager m_pIns = null;
    [HideInInspector]
    public ChestMonsterLogic CurChestMonsterLogic;

    void Awake()
    {
        m_pIns = this;
    }

    public void SomeInit()
    {
        CurChestMonsterLogic = null;
    }
}
