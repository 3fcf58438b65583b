/*
 * Creates particle effects by instantiating the prefab that RoadInfoManager returns for "Effect/"
 * plus the EFFECT_TYPE name, then placing it.
 */
using UnityEngine;

/// <summary>
/// Makes the particle effects, from Resources/Effect/&lt;EFFECT_TYPE&gt;.
/// </summary>
public class EffectFactory : MonoBehaviour
{
    public static EffectFactory m_pInstance = null;

    void Awake()
    {
        m_pInstance = this;
    }

    public GameObject CreateEffect(EFFECT_TYPE _type)
    {
        return CreateEffect(_type, Vector3.zero, Quaternion.identity);
    }

    public GameObject CreateEffect(EFFECT_TYPE _type, Vector3 _pos, Quaternion _rot)
    {
        // The enum member's name forms the path, so EFFECT_REVIVE loads "Effect/EFFECT_REVIVE";
        // renaming a member changes which prefab loads.
        var effect = Instantiate(RoadInfoManager.GetSingleton().GetPrefab("Effect/" + _type));
        effect.transform.position = _pos;
        effect.transform.rotation = _rot;
        return effect;
    }
}
