/*
 * Decides what an NPC bullet does on a collision, choosing by the tag of what it struck, and the
 * first matching branch wins. Most hits deactivate the bullet after it spawns an effect, damages
 * the current boss, strikes a boss weapon or hurts the player. Rivals and trick surfaces leave it
 * active.
 */
using UnityEngine;

/// <summary>
/// NPC武器继承Weapon类
/// </summary>
public class NPCWeapon:Weapon
{	
	public PKNPCType CurNPCType;

	public NPCWeapon()
	{
	}


	/// <summary>
	/// Sets up the base weapon with its parent and attack, then records which NPC type fired it.
	/// </summary>
	public void Init(PKNPCType _npcType,Transform _parentTrans,float _attack){
		base.Init(_parentTrans,_attack);
		CurNPCType = _npcType;
	}


	/// <summary>
	/// 子弹碰撞到障碍物，产生碰撞粒子并且删除该子弹
	/// </summary>
	/// <param name="collisionInfo">碰撞体信息</param>
	public override void OnCollisionEnter(Collision collisionInfo){
		if(RoleControl.tagHitHpMap.ContainsKey(collisionInfo.transform.tag) || collisionInfo.transform.tag.StartsWith(CommonStr.Instance.BridgeStr)){
			// The effect spawns half a unit toward negative z from the bullet and is destroyed
			// after one second. The bullet itself is only deactivated, not destroyed.
			GameObject explosion = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,(this.GetComponent<Collider>().transform.position+new Vector3(0f,0f,-0.5f)),Quaternion.identity);
            GameObject.Destroy(explosion, 1f);
			this.gameObject.SetActive(false);                
        }else if(collisionInfo.transform.CompareTag(CommonStr.Instance.DeathStr)){
			BossLogicManager.m_pIns.CurBossLogic.BeAttack((int)Attack);
			this.gameObject.SetActive(false);                
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.BossWeaponStr)){ // BOSS投掷的武器
			collisionInfo.transform.GetComponent<BossWeapon>().BeHit(0);
			this.gameObject.SetActive(false);
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.PlayerStr)){
			
			Physics.IgnoreCollision(GetComponent<Collider>(), collisionInfo.collider);
			
			if(!RoleControl.m_pIns.m_bDash && !RoleRunLogic.m_pIns.BeInvincible){
				// Damage is a fifth of Attack times a random 0.8 to 1.2, truncated, plus 3, so
				// Attack 50 gives 11 to 15.
				RoleControl.m_pIns.PlayHurtAnimWithoutSoundAnim((int)(Attack/5*UnityEngine.Random.Range(0.8f, 1.2f))+3);
			}
			//NPC子弹击中玩家添加粒子特效演示
            GameObject explosion = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HIT_OBSTACLE,(transform.position+new Vector3(0f,0f,-0.5f)),Quaternion.identity);
            GameObject.Destroy(explosion, 1f);
			this.gameObject.SetActive(false);
		}else if(collisionInfo.collider.CompareTag(CommonStr.Instance.RivalStr)){
			this.GetComponent<Collider>().enabled=false;
			this.GetComponent<Collider>().enabled=true;
		}else if(collisionInfo.transform.tag.StartsWith("TriggerEnter")){  // 触碰机关类的子弹关闭
			this.gameObject.SetActive(false);
		}else if(collisionInfo.transform.CompareTag(CommonStr.Instance.BounceTrickStr) ||
				 collisionInfo.transform.CompareTag(CommonStr.Instance.AccelerateTrickStr) ||
				 collisionInfo.transform.CompareTag(CommonStr.Instance.DecelerateTrickStr)
        )
        {
        	// From here on, trick surfaces stop colliding with this bullet, so it passes through
        	// them.
        	Physics.IgnoreCollision(collisionInfo.collider, GetComponent<Collider>());
        }
	}
}
