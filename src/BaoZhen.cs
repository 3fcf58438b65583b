using UnityEngine;

/// <summary>
/// A coin on the road: the hero takes it by touching it, or draws it in with the magnet.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class BaoZhen : MonoBehaviour
{
    public int Value = 1;
    public float SorbRange = 8f;
    public float SorbSpeed = 25f;

    void Awake()
    {
        GetComponent<Collider>().isTrigger = true;
    }

    void Update()
    {
        if (!RoleRunLogic.m_pIns.SorbCoin || GameUIController.m_pIns.m_PauseGame) return;
        Vector3 to = RoleControl.m_pIns.transform.position - transform.position;
        if (to.magnitude < SorbRange) transform.position += to.normalized * Mathf.Min(to.magnitude, SorbSpeed * Time.deltaTime);
    }

    void OnTriggerEnter(Collider _other)
    {
        if (!_other.CompareTag(CommonStr.Instance.PlayerStr)) return;
        RoleRunLogic.m_pIns.AddCoin(Value);
        gameObject.SetActive(false);
    }
}
