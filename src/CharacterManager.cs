/*
 * Keeps per-hero lists of models, circles, position animators and suit managers. The lists are
 * indexed from 0 while role types start at 1, so role type N uses entry N-1. Start fills the
 * model-based lists from RoleModel's list, and SetHeroCircleLst and Init must supply the circles
 * and the CharacterBase before any show call. The show methods hide everything, pass the chosen
 * hero's entries to CharacterBase.ShowModel, then set the wing.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharacterManager : MonoBehaviour
{
    void Awake()
    {
        m_pIns = this;
    }

    void Start()
    {
        // Reads RoleModel.m_pIns, which that component sets in its Awake. The two lists built here
        // stay parallel to HeroModelLst.
        this.HeroModelLst.AddRange(RoleModel.m_pIns.HeroModelLst);
        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroPosAnimLst.Add(HeroModelLst[i].GetComponent<CharacterPanelRolePossAnim>());
            HeroSuitLst.Add(HeroModelLst[i].GetComponent<HeroSuitManager>());
            // Each animator gets its role type, which is its one-based position.
            HeroPosAnimLst[i].Init(i + 1);
        }
    }

    public void Init(CharacterBase _character)
    {
        this.Character = _character;
    }

    private CharacterBase Character;

    private int curShowRoleType = 0;

    public int CurShowRoleType
    {
        get { return curShowRoleType; }
        private set { curShowRoleType = value; }
    }


    private System.Collections.Generic.List<GameObject> HeroCircleLst = new System.Collections.Generic.List<GameObject>();
    private System.Collections.Generic.List<GameObject> HeroModelLst = new System.Collections.Generic.List<GameObject>();
    private IList<CharacterPanelRolePossAnim> HeroPosAnimLst = new System.Collections.Generic.List<CharacterPanelRolePossAnim>();
    private IList<HeroSuitManager> HeroSuitLst = new List<HeroSuitManager>();

    /// <summary>
    /// Appends, so the circles must arrive in role-type order and only once for entry N-1 to match
    /// role N.
    /// </summary>
    public void SetHeroCircleLst(IList<GameObject> _lst)
    {
        this.HeroCircleLst.AddRange(_lst);
    }

    /// <summary>
    /// Zero-based, unlike the role-type methods below.
    /// </summary>
    public GameObject this[int _index]
    {
        get
        {
            return HeroModelLst[_index];
        }
    }
    public CharacterPanelRolePossAnim GetPosAnim(int _index)
    {
        return HeroPosAnimLst[_index];
    }
    public int GetHeroCount()
    {
        return HeroModelLst.Count;
    }

    #region 武器展示相关

    public void ShowCurHeroModel(int _curShowRoleType)
    {
        CurShowRoleType = _curShowRoleType;
        HideAll();
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType], HeroCircleLst[CurShowRoleType - 1], HeroModelLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1]);
        // The wing shows when the role is at max level or its full-level preview flag is stored as
        // 1; otherwise it is hidden.
        if (GameRunningData.m_pIns.RoleLevelMax(CurShowRoleType) || LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + CurShowRoleType, 0) == 1)
        {//满级、经过满级预览，有翅膀
            ShowHeroWing();
        }
        else
        {//没有满级没有预览过翅膀，没有
            HideHeroWing();
        }
    }

    public void ShowHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].ShowWing();
    }
    public void HideHeroWing()
    {
        HeroPosAnimLst[CurShowRoleType - 1].HideWing();
    }

    /// <summary>
    /// /这个主要是在roleInfo面板的选择列表中，该主角满级，这个主角的翅膀这一次开启界面时要消失。
    /// 因为其他条件达不到消失角色的条件。
    /// </summary>
    /// <param name="_heroIndex"></param>
    public void HideThisHeroWing(int _heroIndex)
    {
        HeroPosAnimLst[_heroIndex - 1].HideWing();
    }

    public void ShowFullSee()
    {
        Character.FullSeeHide();
    }

    public void ResetFullSee()
    {
        Character.ShowSkillDescTxt();
    }

    /// <summary>
    /// /新添加的换皮肤相关的功能
    /// </summary>
    /// <param name="_role"></param>
    /// <param name="_index"></param>
    public void ChangeThisSuit(int _role, int _index)
    {
        // Same effect as ChangeOneRoleSuit: both index the suit manager by role type minus one.
        HeroSuitLst[_role - 1].ChangeSuit(_index);
    }

    public void ChangeOneRoleSuit(int _hero, int _index)
    {
        HeroSuitLst[_hero - 1].ChangeSuit(_index);
    }

    /// <summary>
    /// /获取当前角色的function
    /// </summary>
    /// <returns></returns>
    public Transform GetCurRole()
    {
        return Character.RoleModelObj.transform;
    }
    #endregion

    /// <summary> 
    /// 隐藏所有角色模型
    /// </summary>
    public void HideAll()
    {
        // Clears the model and circle that CharacterBase last showed, then deactivates every model
        // in the list.
        Character.HideModel();
        for (int i = 0; i < HeroModelLst.Count; i++)
        {
            HeroModelLst[i].SetActive(false);
        }
    }

    public void ChangeModel()
    {
        Character.ChangeModel();
    }
    public void ResetModel()
    {
        Character.ResetModel();
    }

    public void ShowHeroDetailInfoModel(int _roleType, bool _isMaxLevel, string _decorateInfo)
    {
        CurShowRoleType = _roleType;
        HideAll();
        Character.ShowModel(GameRunningData.m_pIns.LoadedHeroInfoMap[CurShowRoleType], HeroCircleLst[CurShowRoleType - 1], HeroModelLst[CurShowRoleType - 1], HeroPosAnimLst[CurShowRoleType - 1]);
        // Unlike ShowCurHeroModel, the wing here follows only the caller's flag and reads no
        // stored preview state.
        if (_isMaxLevel)
        {//满级
            ShowHeroWing();
        }
        else
        {
            HideHeroWing();
        }
        // The decorate string must be a plain integer suit index; int.Parse throws on anything
        // else.
        ChangeOneRoleSuit(CurShowRoleType, int.Parse(_decorateInfo));
    }

    #region 单例
    public static CharacterManager m_pIns = null;

    #endregion
}
