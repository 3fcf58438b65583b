using UnityEngine;

/// <summary>
/// One boss (the chaser): when the run reaches its distance it appears ahead of the hero, keeps
/// ahead throwing BossWeapons, takes the hero's weapons, and leaves when its HP is gone. In the
/// tutorial it comes only when the tutorial lets it, with the tutorial's dialogs.
/// </summary>
public class BossLogic
{
    public const int MAX_HP = 50;
    public const float AHEAD = 10f;
    public const float THROW_SPACE = 2f;
    public const float TUTORIAL_DISTANCE = 20f;
    public int HP { get; private set; }
    public bool IsBeaten { get; private set; }
    private float appearLength;
    private GameObject boss;
    private float throwTimer;

    public BossLogic(float _appearLength)
    {
        appearLength = _appearLength;
        HP = MAX_HP;
    }

    public void Update(float _length)
    {
        if (IsBeaten) return;
        if (boss == null)
        {
            if (_length >= appearLength && (!TutorialManager.m_pIns.m_Enable || TutorialManager.m_pIns.GetEnableDeathAppear())) appear();
            return;
        }
        Vector3 hero = RoleControl.m_pIns.transform.position;
        boss.transform.position = new Vector3(0, 0, hero.z + AHEAD);
        throwTimer += Time.deltaTime;
        if (throwTimer >= THROW_SPACE)
        {
            throwTimer = 0f;
            var weapon = Object.Instantiate(RoadInfoManager.GetSingleton().GetPrefab("Run/BossWeapon"));
            weapon.tag = CommonStr.Instance.BossWeaponStr;
            weapon.transform.position = new Vector3(Random.Range(-1, 2) * Common.LANE_WIDTH, 0, hero.z + AHEAD - 2f);
        }
    }

    private void appear()
    {
        boss = Object.Instantiate(RoadInfoManager.GetSingleton().GetPrefab("Run/Boss"));
        boss.tag = CommonStr.Instance.DeathStr;
        boss.transform.localScale = new Vector3(3, 3, 3);
        RoleControl.m_pIns.attackBoss = true;
        BossViewLogic.m_pIns.ShowHP(1f);
        SoundController.m_pIns.PlaySoundByName("Boss", false);
        if (TutorialManager.m_pIns.m_Enable)
        {
            GameUIController.m_pIns.PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogic(-1);
        }
    }

    public void BeAttack(int _attack)
    {
        if (boss == null || IsBeaten) return;
        HP = Mathf.Max(0, HP - _attack);
        BossViewLogic.m_pIns.ShowHP((float)HP / MAX_HP);
        if (HP > 0) return;
        IsBeaten = true;
        RoleRunLogic.m_pIns.AddKill();
        Leave();
        if (TutorialManager.m_pIns.m_Enable && TutorialManager.m_pIns.IsBossTutorial())
        {
            GameUIController.m_pIns.PauseGame(true);
            TutorialDialogManager.m_pIns.TutorialDialogLogic(19);
        }
    }

    /// <summary>
    /// Takes the boss off the road.
    /// </summary>
    public void Leave()
    {
        if (boss != null) Object.Destroy(boss);
        RoleControl.m_pIns.attackBoss = false;
        BossViewLogic.m_pIns.HideHP();
    }

    /// <summary>
    /// The tutorial's boss comes soon.
    /// </summary>
    public void SetTutorialDistance()
    {
        appearLength = RoleRunLogic.m_pIns.CurStatisticsInfo.Length + TUTORIAL_DISTANCE;
    }

    /// <summary>
    /// The boss's entrance is over: the camera goes back behind the hero and play goes on.
    /// </summary>
    public void CallBackCameraResetAnim()
    {
        CameraFocus.m_pIns.Reset();
        GameUIController.m_pIns.PauseGame(false);
    }
}
