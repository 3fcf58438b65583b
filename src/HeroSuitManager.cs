/*
 * Dresses a hero model in a numbered suit and picks that suit's animation clip names. ChangeSuit
 * hides the first child of each HeroSuitRoot and swaps the body texture. It then shows, or loads
 * from Resources, the models that the suit config lists, and finally passes the manager to the
 * sibling RoleTexture and RoleAnimEvent components. The Get*Anim methods read RoleType and
 * CurClothIndexType, which callers set through SetClothType; for IronFaceMan, a change of that
 * value crossfades a joke clip at once.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using GameLogicNew;

public class HeroSuitManager : MonoBehaviour, IHeroAnim
{
    public GameObject               HeroBody;
    public List<Texture>            HeroSuitText;
    public List<GameObject>         HeroSuitRoot;
    public int                      RoleType = 0;



    private List<GameObject> suitCacheList;
    #region 载入的各个文件

    /// <summary>
    /// Cached from GetComponent on this object on first access; if the component is absent the
    /// field stays null and the lookup repeats on every access.
    /// </summary>
    RoleTexture _roleTexture;
    RoleTexture roleTexture
    {
        get 
        {
            if (null == _roleTexture)
            {
                _roleTexture = GetComponent<RoleTexture>();
            }
            return _roleTexture;
        }
    }


    /// <summary>
    /// Same lazy, cached lookup as roleTexture.
    /// </summary>
    RoleAnimEvent _roleAnimEvent;
    RoleAnimEvent roleAnimEvent
    {
        get
        {
            if (null == _roleAnimEvent)
            {
                _roleAnimEvent = GetComponent<RoleAnimEvent>();
            }
            return _roleAnimEvent;
        }
    }

    NPCRoleAnimEvent _npcAnimEvent;
    NPCRoleAnimEvent npcAnimEvent
    {
        get
        {
            if (null == _npcAnimEvent)
            {
                _npcAnimEvent = GetComponent<NPCRoleAnimEvent>();
            }
            return _npcAnimEvent;
        }
    }

    #endregion


    #region 换装相关的
    private CLOTH_INDEX_TYPE curClothIndexType = CLOTH_INDEX_TYPE.FIRST;

    public CLOTH_INDEX_TYPE CurClothIndexType
    {

        get { return curClothIndexType; }
        private set
        {
            // The old value is kept before assigning so the IronFaceMan joke plays only on a real
            // change, not when the same type is set again.
            CLOTH_INDEX_TYPE preType = curClothIndexType;
            curClothIndexType = value;

            if (RoleType == RoleLogicNew.HeroType.IronFaceMan && curClothIndexType != preType)
            {
                OnClothChangedPlayJoke();
            }
        }
    }
    #region 服装编号与动画的映射
    /// <summary>
    /// Keys are RoleType_SuitNumber_modelIndex, built in ChangeSuit from the suit config. Each
    /// value is both the prefab name under Resources/Prefabs/Suits and the name of the HeroSuitRoot
    /// entry the instance is attached to; for example key 1_3_4 loads BH_Huluwa_Head and parents it
    /// under the root named BH_Huluwa_Head.
    /// </summary>
    public IDictionary<string, string> HeroSuitNameMap = new Dictionary<string, string>()
    {
        {"1_2_1", "BigHead_NewYear_MZ"},
        {"1_2_2", "BigHead_NewYear_BB"},
        {"1_3_1", "BH_Huluwa_Foot_L"},
        {"1_3_2", "BH_Huluwa_Foot_R"},
        {"1_3_3", "BH_Huluwa_Shoulder_L"},
        {"1_3_4", "BH_Huluwa_Head"},
        {"1_3_5", "BH_Huluwa_Skirt"},
        {"1_3_6", "BH_Huluwa_Necklace"},
        {"1_3_7", "BH_Huluwa_Shoulder_R"},

        {"3_2_1", "Mum_Christmas_MZ"},
        {"5_2_1", "XiaoMing_LionDance_MZ"},

        {"8_2_1", "PandaDuDu_MYY_S"},
        {"8_2_2", "PandaDuDu_MYY_YJ"},

        {"6_2_1","MeiXian_Witch_MZ"},
        {"6_3_1","Teacher_Alice_headband"},
        {"6_3_2","Teacher_Alice_L_Sleeve"},
        {"6_3_3","Teacher_Alice_R_Sleeve"},
        {"6_3_4","Teacher_Alice_Bowknot"},
        {"6_3_5","Teacher_Alice_collar"},

        {"7_2_1","IronFaceMan_Aoteman_MZ"}
    };

    #endregion
    /// <summary>
    /// _index is 1-based: HeroSuitText[_index - 1] is the suit's body texture. Models are added
    /// only when the config has a RoleType_index entry.
    /// </summary>
    public virtual void ChangeSuit(int _index)
    {
        // Hides the first child of every root so no model of the previous suit stays visible;
        // models are kept and shown again later instead of being destroyed.
        for (int i = 0; i < HeroSuitRoot.Count;i++ )
        {

            int childNum = HeroSuitRoot[i].transform.childCount;
            if (childNum > 0)
            {
                HeroSuitRoot[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
        ExMethod.ChangeTex(HeroBody, HeroSuitText[_index-1]);

        if (Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap.ContainsKey(RoleType + "_" + _index))
        {
            SuitInfo sInfoAdd = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[RoleType + "_" + _index];
            // numDic is the offset of this suit's first root in HeroSuitRoot: roots are laid out
            // suit by suit from suit 2, so the ModelNum values of suits 2 to _index - 1 are
            // summed. For example, if suit 2 has 2 models, suit 3's first model uses
            // HeroSuitRoot[2]; for suit 2 the loop does not run and the offset is 0.
            int numDic = 0;
            for (int i = 2; i < _index; i++)
            {
                numDic = numDic + (int)Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[RoleType + "_" + i].ModelNum;
            }
            for (int i = 1; i <= sInfoAdd.ModelNum; i++)
            {
                int modelNum = HeroSuitRoot[i - 1 + numDic].transform.childCount;
                // An empty root means the model was never created, so it is loaded and
                // instantiated; otherwise the existing child is shown again.
                if (modelNum == 0)
                {
                    string prefanNameAdd = sInfoAdd.RoleType + "_" + sInfoAdd.SuitNumber + "_" + i;
                    string prefabName = HeroSuitNameMap[prefanNameAdd];

                    var prefab = Resources.Load<GameObject>("Prefabs/Suits/"
                                                            + prefabName);
                    //实例化对象
                    var gobj = GameObject.Instantiate(prefab, Vector3.zero, prefab.transform.localRotation) as GameObject;

                    //附着到她的父节点上去
                    for (int a = 0; a < HeroSuitRoot.Count; a++)
                    {
                        // The parent is found by name, not by the index i - 1 + numDic, so the
                        // root name must equal the mapped prefab name.
                        if (HeroSuitRoot[a].name == prefabName)
                        {
                            gobj.transform.parent = HeroSuitRoot[a].transform;
                            break;
                        }
                    }

                    //归零
                    gobj.transform.localPosition = Vector3.zero;
                    gobj.transform.localEulerAngles = Vector3.zero;
                    gobj.transform.localScale = Vector3.one;

                    // Without a matching root the instance stays at the scene top level and only
                    // this error is logged.
                    if (null == gobj.transform.parent)
                    {
                        Debug.LogError("error!! suit have not found root, prefabName = " + prefabName);
                    }
                }
                else 
                {
                    //记得显示出已经播隐藏的服装的套装
                    Transform model = HeroSuitRoot[i - 1 + numDic].transform.GetChild(0);
                    if (model)
                    {
                        model.gameObject.SetActive(true);
                    }
                }
            }
        }

        // Runs after the models are attached, so these components receive the manager with the new
        // suit already applied.
        roleTexture.SwitchCloth(this);
        roleAnimEvent.SwitchCloth(this);
    }

    #endregion

    #region 对动画的封装

    //外部调用
    public void SetClothType(CLOTH_INDEX_TYPE _type)
    {
        CurClothIndexType = _type;
    }

    void OnEnable()
    {
    }

    public string GetAppearAnim()
    {
        // Only BHSon in the fourth cloth, BHMother in the third or fourth, and IronFaceMan in the
        // fifth use Appear2; every other combination uses Appear.
        if(RoleType == RoleLogicNew.HeroType.BHSon && CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
        {
            return "Appear2";
        }
        else if (RoleType == RoleLogicNew.HeroType.BHMother)
        {
            if (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
            {
                return "Appear2";
            }
        }
        else if (RoleType == RoleLogicNew.HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            return "Appear2";
        }

        return "Appear";

    }

    public string GetJokeAnim(bool _inLevel = false)
    {
      
        // Range with int arguments excludes the upper bound, so this yields 1 or 2, and Range(3,
        // 5) below yields 3 or 4.
        int curAnim = UnityEngine.Random.Range(1,3);

        // Inside a level the special clothes use Joke4 and the rest Joke1; outside a level a
        // random Joke3 or Joke4, or Joke1 or Joke2, is chosen. BHMother in other clothes falls
        // through to the default return.
        if (RoleType == RoleLogicNew.HeroType.BHMother)
        {            
            if (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
            {
                curAnim = UnityEngine.Random.Range(3, 5);
                return _inLevel ? "Joke4" : ("Joke" + curAnim);
            }
        }
        else if(RoleType == RoleLogicNew.HeroType.BHSon && CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)
        {
            curAnim = UnityEngine.Random.Range(3, 5);
            return _inLevel ? "Joke4" : ("Joke" + curAnim);
        }
        else if (RoleType == RoleLogicNew.HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            curAnim = UnityEngine.Random.Range(3, 5);
            return _inLevel ? "Joke4" : ("Joke" + curAnim);
        }

        return _inLevel ? "Joke1" : ("Joke" + curAnim);


    }

    public string GetIdleAnim()
    {
        if (RoleType == RoleLogicNew.HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
        {
            return "Iron_Idle";
        }

        return "Idle";
    }

    public string GetAttackAnim()
    {
        // Gives attack1 or attack2, or attack3 or attack4 for IronFaceMan in the fifth cloth and
        // BHMother in the third or fourth.
        int curAnim = UnityEngine.Random.Range(1, 3);

        if ((RoleType == RoleLogicNew.HeroType.IronFaceMan && CurClothIndexType == CLOTH_INDEX_TYPE.FIFTH)
            || (RoleType == RoleLogicNew.HeroType.BHMother && (CurClothIndexType == CLOTH_INDEX_TYPE.THIRD || CurClothIndexType == CLOTH_INDEX_TYPE.FOURTH)))
        {
            curAnim = UnityEngine.Random.Range(3, 5);
        }
        return "attack" + curAnim;
    }

    public void OnClothChangedPlayJoke()
    {
        // Looks up DynamicAnimControl4Hero on each call and always uses the out-of-level joke
        // choice.
        DynamicAnimControl4Hero dmAnimCtrl = GetComponent<DynamicAnimControl4Hero>();
        
        dmAnimCtrl.CrossFade(GetJokeAnim(false));
    }

    #endregion

}
