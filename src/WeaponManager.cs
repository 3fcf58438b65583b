using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The heroes' weapons, made from Resources/Run/Weapon and reused once collected.
/// </summary>
public class WeaponManager : MonoBehaviour
{
    public static WeaponManager m_pIns = null;
    /// <summary>Mass of a weapon's body, which sets how fast a throw flies.</summary>
    public float WeaponMass = 20f;
    private readonly List<Weapon> weaponLst = new List<Weapon>();

    void Awake()
    {
        m_pIns = this;
    }

    public Weapon GetWeapon(WeaponType _type)
    {
        var weapon = weaponLst.Find(w => w != null && w.WeaponType == _type && !w.gameObject.activeSelf);
        if (weapon == null)
        {
            weapon = Instantiate(RoadInfoManager.GetSingleton().GetPrefab("Run/Weapon")).GetComponent<Weapon>();
            weapon.WeaponType = _type;
            weapon.GetComponent<Rigidbody>().mass = WeaponMass;
            weaponLst.Add(weapon);
        }
        return weapon;
    }

    /// <summary>
    /// Takes the weapon back after _delay seconds, wherever it flew.
    /// </summary>
    public void CollectWeapon(Weapon _weapon, float _delay)
    {
        StartCoroutine(collect(_weapon, _delay));
    }

    private IEnumerator collect(Weapon _weapon, float _delay)
    {
        yield return new WaitForSeconds(_delay);
        _weapon.Reset();
        _weapon.gameObject.SetActive(false);
    }
}
