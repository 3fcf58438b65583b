/*
 * Equips a playable character with weapons and throws them. Attack takes a weapon from
 * WeaponManager for this hero type and current suit and parents it under WeaponRoot. While
 * RoleControl reports attacks left, it throws the weapon, plays the attack sound and schedules
 * RoleControl.ContinueAttack2 after AttackSpace seconds. Each created weapon is then passed to
 * WeaponManager.CollectWeapon. The wing methods toggle the Wing object.
 */
using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// 这个类是的角色
/// </summary>
public class Hero : MonoBehaviour {
    public int HeroType;
    public List<WeaponType> WeaponTypeLst;

    protected Weapon weapon;
    public GameObject ShoeRoot;
    public GameObject WeaponRoot;

    public GameObject Wing;

    public virtual void OnEnable() { }

    public virtual Weapon CreateWeapon(float _attack = 1, bool _attack1 = false) {
        Weapon _weapon;
        // A weapon still under WeaponRoot is reset, which detaches it, and then hidden, so only
        // the new one stays in hand.
        if ((_weapon = WeaponRoot.GetComponentInChildren<Weapon>()) != null) {
            _weapon.Reset();
            _weapon.gameObject.SetActive(false);
        }
        int Num = Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(HeroType);
        // Weapon types come in blocks of eight per suit: HeroType 3 with suit 2 gives (3 - 1) + 8
        // * 1 = 10.
        _weapon = WeaponManager.m_pIns.GetWeapon((WeaponType)((HeroType - 1) + 8 * (Num - 1)));
        _weapon.Init(WeaponRoot.transform, _attack);
        return _weapon;
    }



    public virtual void Attack(float _attack = 1, bool _attack1 = false)
    {
        weapon = CreateWeapon(_attack, _attack1);
        // A missing weapon is only logged; the code below still runs with it.
        if (weapon == null)
        {
			Debug.LogError("weapon is null !!!!");
        }
        if (RoleControl.m_pIns.CurAttackNum > 0)
        {
            throwAway();
        }
        // Runs whether or not the weapon was thrown, passing 2f to CollectWeapon.
        WeaponManager.m_pIns.CollectWeapon(weapon, 2f);
    }

    /// <summary>
    /// Indexed by GameRunningData.CurHeroType - 1, so hero types 1 to 8 map here, for example type
    /// 3 to "Attack Mum".
    /// </summary>
    private static string[] WeaponSoundName = new string[] {
        "Attack Son", "Attack Son", "Attack Mum",
        "Attack Mianhuatang", "Attack Xiaoming",  "Attack Mianhuatang", "Attack Son",  "Attack Son"
};
    private void throwAway()
    {
        ThrowAwayWeapon();
        RoleControl.m_pIns.HaveWeaponInHand = false;

        int CurHeroTypeSound = GameRunningData.m_pIns.CurHeroType;
        SoundController.m_pIns.PlaySoundByName(WeaponSoundName[CurHeroTypeSound - 1], false);

        // Invoke finds the method by its string name, so renaming continueAttack2 breaks the
        // follow-up attack without a compile error.
        Invoke("continueAttack2", RoleControl.m_pIns.AttackSpace);
    }

    private void continueAttack2()
    {
        RoleControl.m_pIns.ContinueAttack2();
    }

    /// <summary>
    /// 发射武器
    /// </summary>
    public void ThrowAwayWeapon()
    {
        weapon.ThrowAway();
    }

    public void immediatelyCollect() {
        // Hides the last created weapon at once instead of waiting for CollectWeapon.
        if (weapon != null) {
            weapon.Reset();
            weapon.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 角色跳跃的时候长出翅膀来
    /// </summary>
    public void ShowHeroWing() {
        Wing.SetActive(true);
    }
    public void HideHeroWing() {
        Wing.SetActive(false);
    }
}
