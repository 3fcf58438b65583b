using UnityEngine;

/// <summary>
/// What a boss throws: it flies at the hero and takes HP on a hit; the hero's weapon knocks it
/// away.
/// </summary>
public class BossWeapon : MonoBehaviour
{
    public float Speed = 15f;
    public int HitHP = 1;

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame) return;
        transform.position += Vector3.back * Speed * Time.deltaTime;
        if (transform.position.z < RoleControl.m_pIns.transform.position.z - 10f) Destroy(gameObject);
    }

    void OnCollisionEnter(Collision _collision)
    {
        if (!_collision.collider.CompareTag(CommonStr.Instance.PlayerStr)) return;
        RoleLogic.m_pIns.BeAttack(DEATH_TYPE.DType_BC, HitHP);
        BeHit(0);
    }

    public void BeHit(int _attack)
    {
        gameObject.SetActive(false);
        Destroy(gameObject, 1f);
    }
}
