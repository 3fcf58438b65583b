using UnityEngine;

/// <summary>
/// A chest monster on the road: the hero's weapons beat it, and then it gives its coins.
/// </summary>
public class ChestMonsterLogic : MonoBehaviour
{
    public int HP = 20;
    public int Coins = 20;
    public float NearDistance = 20f;

    void Update()
    {
        float ahead = transform.position.z - RoleControl.m_pIns.transform.position.z;
        if (ahead > 0f && ahead < NearDistance) ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic = this;
    }

    public void BeAttack(int _attack)
    {
        if (HP <= 0) return;
        HP -= _attack;
        if (HP > 0) return;
        RoleRunLogic.m_pIns.AddKill();
        RoleRunLogic.m_pIns.AddCoin(Coins);
        gameObject.SetActive(false);
    }
}
