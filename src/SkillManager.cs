using UnityEngine;

/// <summary>
/// Holds the skill config that the character screen reads.
/// </summary>
public class SkillManager : MonoBehaviour
{
    public static SkillManager m_pIns;

    public SkillConfig SkillConfigObj { get; private set; }

    void Awake()
    {
        m_pIns = this;
        SkillConfigObj = new SkillConfig();
    }
}
