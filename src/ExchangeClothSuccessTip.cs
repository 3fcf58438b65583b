/*
 * Shows the popup for a newly obtained suit, filling its icon and labels from ChangeSuitManager's
 * suit config, found by hero type and suit index. Closing it hides the object; when the rank
 * detail panel is the current panel, its buttons are refreshed first. The class also holds a
 * static table of per-hero suit info (RoleSuitInfo), keyed by hero type as an int.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;

public class ExchangeClothSuccessTip : MonoBehaviour
{
    [SerializeField]
    private UISprite roleClothIcon;
    [SerializeField]
    private UILabel suitNameTxt;
    [SerializeField]
    private UILabel suitTitleTxt;
    [SerializeField]
    private UILabel suitDescTxt;
    [SerializeField]
    private UILabel descTxt;
    [SerializeField]
    private UIAtlas addAtlas2;

    /// <summary>
    /// Built when the class is first touched. Every entry uses the three-argument RoleSuitInfo
    /// constructor, which reads the ChangeSuitManager singleton, so that manager must be usable by
    /// then. The second argument is the effect text and the third is the sprite name.
    /// </summary>
    public static IDictionary<int, RoleSuitInfo> ConfigMap = new Dictionary<int, RoleSuitInfo>()
    {
        {   (int)HeroType.BHSon,
            new RoleSuitInfo(HeroType.BHSon,"奔跑50米自动回血1点","Role_Datou")            
        },
        {   (int)HeroType.BHFather,
            new RoleSuitInfo(HeroType.BHFather,"奔跑50米自动回血1点","Role_Dad")
        },
        {   (int)HeroType.BHMother,
            new RoleSuitInfo(HeroType.BHMother,"死亡后自动复活并回血50%","Role_Mum")
        },
        {   (int)HeroType.Sugar,
            new RoleSuitInfo(HeroType.Sugar,"奔跑50米自动回血1点","Role_Mianhuatang")
        },
        {   (int)HeroType.XiaoMing,
            new RoleSuitInfo(HeroType.XiaoMing,"PK模式中，获得冠军时抽奖次数+2","Role_Xiaoming")            
        },
        {   (int)HeroType.MeiXian,
            new RoleSuitInfo(HeroType.MeiXian,"死亡后自动复活并回血50%","Role_Meixian")
        },
        {   (int)HeroType.IronFaceMan,
            new RoleSuitInfo(HeroType.IronFaceMan,"大奖赛模式中结算时分数增加100%","Role_Tiemian")
        },
        {   (int)HeroType.Panada,
            new RoleSuitInfo(HeroType.Panada,"无尽模式中每次开局免费飞行1次","Role_Dudu")            
        }
    };
    /// <summary>
    /// Either the suit name is looked up from the role type (three-argument form) or it is passed
    /// in directly (four-argument form); the other fields are copied from the arguments.
    /// </summary>
    public struct RoleSuitInfo
    {
        public int HeroType;
        public string HeroSuitName;
        public string HeroSuitDesc;
        public string SuitIconName;

        public RoleSuitInfo(int _roleType, string _suitDesc, string _suitIconName)
        {
            HeroType = _roleType;
            // Goes from the role type to its suit type through ChangeSuitManager, then uses that
            // suit type's GetDesc text as the display name.
            HeroSuitName = Singleton<ChangeSuitManager>.Instance.GetSuitTypeByRoleType(_roleType).GetDesc();
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }
        public RoleSuitInfo(int _roleType, string _suitName, string _suitDesc, string _suitIconName)
        {
            HeroType = _roleType;
            HeroSuitName = _suitName;
            HeroSuitDesc = _suitDesc;
            SuitIconName = _suitIconName;
        }
    }

    public void InitAndShow(int _heroType, int _suitIndex)
    {
        Debug.Log("InitAndShow  " + _heroType + "     " + _suitIndex);
        // The config key joins hero type and suit index with an underscore, so hero 3 with suit
        // index 1 looks up "3_1".
        SuitInfo info = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[(_heroType+"_"+_suitIndex)];
        // A null entry aborts with an exception that names the hero and index, before any UI is
        // touched.
        if (info == null)
        {
            throw new System.Exception("No Suit!! hero:" + _heroType + "SuitIndex:" + _suitIndex);
        }


        this.gameObject.SetActive(true);
        // The icon comes from the addAtlas2 atlas and uses the config's IconName, with 130 passed
        // through to SetSpriteDynamicMax.
        roleClothIcon.SetSpriteDynamicMax( addAtlas2, info.IconName,130);
        suitNameTxt.SetText(info.Name);
        suitDescTxt.SetText(info.GetEffectInfo());
        suitTitleTxt.SetText("服装特殊效果：");
        descTxt.SetText("快去穿上美美的新衣服吧！");
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// The rank detail buttons are refreshed only while that panel is current, because the suit
    /// change may alter what they should show; after that a click sound plays and the popup closes.
    /// </summary>
    public void Invoke_CloseGetClothesSuccessPanel()
    {
        if (UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL)
        {
            RankDetailPanel.m_pIns.RefreshBtnShow();
        }
        SoundController.m_pIns.PlaySoundByName("Button", false);
        Close();
    }

}
