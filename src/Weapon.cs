/*
 * Handles a weapon that is held, thrown and hits things. Init parents it to a holder as a
 * kinematic trigger so nothing collides while it is carried. ThrowAway detaches it, turns it into
 * a solid dynamic body and pushes it forward with force scaled by game speed. Reset restores the
 * held physics state without deactivating the object. OnCollisionEnter acts on the hit object's
 * tag: obstacles, bosses, chest monsters, boss bullets and rivals each consume the weapon, while
 * players and trick pads let it pass.
 */
using UnityEngine;

/// <summary>
/// 这个类是全局使用的
/// </summary>
[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Weapon : MonoBehaviour {

    public WeaponType WeaponType;

    public float Attack { get; private set; }

    public GameObject WeaponSpecialEffect;

    public Vector3 ForceDirect = new Vector3(0, 0, 10);

    //力量值
    public float ForceValue = 200;

    public virtual void ThrowAway(System.Object param = null)
    {
        gameObject.SetActive(true);
        WeaponSpecialEffect.SetActive(true);
        // Zeroing localPosition while still parented puts the weapon at the holder's position
        // before it is detached.
        transform.localPosition = Vector3.zero;
        transform.parent = null;
        transform.localRotation = Quaternion.identity;
        transform.GetComponent<Rigidbody>().isKinematic = false;
        transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
        // With the defaults the force is (0, 0, 10) * speed * 180, that is 1800 * speed along Z.
        transform.GetComponent<Rigidbody>().AddForce(ForceDirect * SpeedManager.m_pIns.speed * (ForceValue - 20f));
        transform.GetComponent<Collider>().isTrigger = false;
    }

    public virtual void Init(Transform _parentTrans, float _attack)
    {
        Reset();
        gameObject.SetActive(true);
        this.transform.parent = _parentTrans;
        this.transform.localPosition = Vector3.zero;
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.GetComponent<Rigidbody>().isKinematic = true;
        // A trigger collider lets the held weapon overlap the character without collisions.
        this.transform.GetComponent<Collider>().isTrigger = true;
        Attack = _attack;
    }

    public virtual void Reset()
    {
        this.transform.parent = null;
        transform.GetComponent<Rigidbody>().isKinematic = true;
        transform.GetComponent<Collider>().isTrigger = true;
        // Reset leaves the object active; the callers hide it themselves.
        WeaponSpecialEffect.SetActive(false);
    }

    public virtual void OnCollisionEnter(Collision collisionInfo)
    {
        //碰到障碍物，充当保护罩
        if (RoleControl.tagHitHpMap.ContainsKey(collisionInfo.transform.tag) || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.BridgeStr)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.CarStr)
            || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.FlowerCarStr))
        {
            // The hit effect is drawn 0.5 toward negative Z and destroyed after 1 second.
            GameObject _explosion = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,
                GetComponent<Collider>().transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);

            Object.Destroy(_explosion, 1f);
            this.gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr))
        {
            // Attack is truncated to an int, so an attack of 2.9 deals 2.
            BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);
            this.gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.Monster))
        {
            ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.BeAttack((int)Attack);
            this.gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr))
        {
            // BeHit(0) removes the boss bullet without dealing damage.
            BossWeapon bossWeapon = collisionInfo.transform.GetComponent<BossWeapon>();
            //直接隐藏掉Boss发射出来的子弹
            bossWeapon.BeHit(0);
            this.gameObject.SetActive(false);
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr))
        {
            //碰到人物，什么也不做
            GetComponent<Collider>().enabled = false;
            GetComponent<Collider>().enabled = true;
        }
        else if (collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr))
        {
            // Ignoring the rival's collider from now on stops a second hit from the same contact.
            Physics.IgnoreCollision(GetComponent<Collider>(), collisionInfo.collider);
            PKControl pkControl = (PKControl)collisionInfo.gameObject.GetComponent(typeof(PKControl));
            // With Attack 50: 10 times 0.8 to 1.2 gives 8 to 12, truncated, plus 3, so 11 to 15
            // damage.
            pkControl.BeAttack((int)(Attack / 5 * Random.Range(0.8f, 1.2f)) + 3);
            GameObject _explosion = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,
                this.transform.position + new Vector3(0, 0, -0.5f), Quaternion.identity);

            Object.Destroy(_explosion, 1f);
            this.gameObject.SetActive(false);

        }
        else if (collisionInfo.transform.tag.StartsWith("TriggerEnter"))
        {
            // Any tag starting with "TriggerEnter" consumes the weapon with no effect or damage.
            gameObject.SetActive(false);
        }
        else if (collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr) || collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr) ||
          collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr))
        {
            // Trick pads are ignored from then on, so the weapon flies through them.
            Physics.IgnoreCollision(collisionInfo.collider, GetComponent<Collider>());
        }
    }
}
