using UnityEngine;

/// <summary>
/// A helper box on the road that tells its obstacle (OnHitEvent) when the hero hits it, once
/// until Reset.
/// </summary>
public class RoadHelpCollider : MonoBehaviour
{
    public event System.Action<bool> OnHitEvent;
    private bool m_bHit;

    public void Reset()
    {
        m_bHit = false;
    }

    void OnCollisionEnter(Collision _collision)
    {
        if (m_bHit || !_collision.collider.CompareTag(CommonStr.Instance.PlayerStr)) return;
        m_bHit = true;
        if (OnHitEvent != null) OnHitEvent(true);
    }
}
