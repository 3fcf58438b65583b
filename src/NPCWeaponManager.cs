/*
 * Pools NPC weapons by weapon type. GetWeapon takes the front of that type's list, or, if the list
 * is empty, instantiates the prefab named after the type under Resources NPC/Weapon. CollectWeapon
 * appends a weapon to its type's list and deactivates it, and the delayed overload waits in a
 * coroutine, resets the weapon, then collects it. The map is only built in Start, so either call
 * made before Start would dereference a null map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC武器管理类
/// </summary>
public class NPCWeaponManager:MonoBehaviour
{  
	/// <summary>
	/// 当前武器管理工具类的实例
	/// </summary>
	public static NPCWeaponManager m_pIns=null;
	
	/// <summary>
	/// 武器字典，管理不同类型武器
	/// </summary>
	private IDictionary<WeaponType,IList<NPCWeapon>> weaponMap;	

	void Awake(){
		m_pIns = this;
	}

	void Start () {
		init ();
	}

	private void init(){
		weaponMap = new Dictionary<WeaponType, IList<NPCWeapon>>();
	}

	/// <summary>
	/// 得到某种类型的武器，如果字典里面没有的话就会生成一种类型的武器
	/// </summary>
	/// <returns>对应类型的武器</returns>
	/// <param name="_weaponType">武器类型</param>
	public NPCWeapon GetWeapon(WeaponType _weaponType){
		NPCWeapon weapon=null;
		// A pooled weapon comes back still inactive, as CollectWeapon left it, and nothing here
		// reactivates it.
		if(weaponMap.ContainsKey(_weaponType)&&weaponMap[_weaponType]!=null&&weaponMap[_weaponType].Count > 0){
			weapon = weaponMap[_weaponType][0];
			weaponMap[_weaponType].RemoveAt(0);
        }
        if(weapon == null)
        {
            Object load = Resources.Load("NPC/Weapon/" + _weaponType.ToString());
            GameObject wp = (GameObject)load;
            // New instances are placed at the origin with the prefab's local rotation.
            GameObject newWP = Instantiate(wp, Vector3.zero, wp.transform.localRotation) as GameObject;
            weapon = newWP.GetComponent<NPCWeapon>();
            load = null; Resources.UnloadAsset(load);
        }
		return weapon;
	}

	/// <summary>
	/// NPC脱离战场时将武器回收
	/// </summary>
	/// <param name="_weapon">需要回收的武器</param>
	public void CollectWeapon(NPCWeapon _weapon){
		if(!weaponMap.ContainsKey(_weapon.WeaponType)){
			IList<NPCWeapon> tmp = new List<NPCWeapon>();
			tmp.Add(_weapon);
			weaponMap.Add(_weapon.WeaponType,tmp);
		}else{
			weaponMap[_weapon.WeaponType].Add(_weapon);
		}
		_weapon.gameObject.SetActive(false);
	}

	/// <summary>
	/// 延迟回收武器
	/// 主要应用于一些子弹需要延迟回收
	/// </summary>
	/// <returns>The collect.</returns>
	/// <param name="_weapon">_weapon.</param>
	/// <param name="_timeDelay">_time delay.</param>
	private IEnumerator delayCollect(NPCWeapon _weapon,float _timeDelay){
		// The coroutine runs on this manager, so it stops if the manager's object is deactivated
		// or destroyed before the delay ends.
		yield return new WaitForSeconds(_timeDelay);
		_weapon.Reset();
		CollectWeapon(_weapon);
	}
	public void CollectWeapon(NPCWeapon _weapon,float _timeDelay){
		StartCoroutine(delayCollect(_weapon,_timeDelay));
	}		
}
