/*
 * Fills one suit button for the role previewed in the character panel: its icon, name, locked gray
 * tint, preview frame animation, tag and action text. Init reads all of this state from
 * CharacterPanelLogic and ChangeSuitManager, so it must run again whenever the preview or unlock
 * state changes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SuitButtonItem : MonoBehaviour {

    [SerializeField]
    private UISprite tagSpr;

    [SerializeField]
    private UISprite suitSpr;

    [SerializeField]
    private UILabel suitName;

    [SerializeField]
    private UISprite descSpr;

    [SerializeField]
    private UISprite frameSpr;

    [SerializeField]
    private Animation frameAnim;

    [SerializeField]
    private UISprite maskSpr;

    public int SuitIndex;

    #region private data

    private int preSeeRoleType;

    private bool haveThisSuit;

    private bool isPreviewThisSuit;

    /// <summary>
    /// Maps role_suit keys to icon sprite names; a key missing here makes Init leave the button
    /// untouched.
    /// </summary>
    private IDictionary<string, string> suitInfoMap = new Dictionary<string, string>()
    {
        {"1_2", "SonCloth_B"},
        {"1_3", "SonCloth_A"},

        {"2_2", "BHFatherCloth_B"},

        {"3_2", "MotherCloth_B"},

        {"4_2", "SuagrCloth_B"},

        {"5_2", "XiaoMingCloth_B"},

        {"6_2", "MeiXianCloth_B"},
        {"6_3", "MeiXianCloth_A"},

        {"7_2", "IronFaceManCloth_S"},

        {"8_2", "PandaCloth_B"}
    };

    #endregion

    public void Init()
    {
        preSeeRoleType = CharacterPanelLogic.m_pIns.PreSeeRoleType;

        // Suit 3 exists only for BHSon and MeiXian; for other roles the button keeps whatever it
        // showed before.
        if (3 == SuitIndex
            && preSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.BHSon
            && preSeeRoleType != GameLogicNew.RoleLogicNew.HeroType.MeiXian)
        {

            return;
        }

        if (!suitInfoMap.ContainsKey(preSeeRoleType + "_" + SuitIndex))
        {
            return;
        }

        suitSpr.spriteName = suitInfoMap[preSeeRoleType + "_" + SuitIndex];
        suitSpr.MakePixelPerfect();
        suitSpr.transform.localScale = new Vector3(0.75f, 0.75f, 1);

        ExMethod.SetText(suitName, Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[preSeeRoleType + "_" + SuitIndex].Name);


        haveThisSuit = Singleton<ChangeSuitManager>.Instance.RoleThisSuitIsUnlock(preSeeRoleType, SuitIndex);

        // Locked suits get a half-gray tint on the icon, frame and mask alike.
        suitSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        frameSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);
        maskSpr.color = haveThisSuit ? Color.white : new Color(0.5f, 0.5f, 0.5f);


        isPreviewThisSuit = (Singleton<ChangeSuitManager>.Instance.ThisRolePreviewSuitIndex(preSeeRoleType) == SuitIndex);

        frameSpr.spriteName = isPreviewThisSuit ? "Button_Circle" : "Icon_Yellow circle";
        if (isPreviewThisSuit)
        {
            frameAnim.Play();
        }
        else
        {
            frameAnim.Stop();
        }

        tagSpr.gameObject.SetActive(isPreviewThisSuit);

        if (isPreviewThisSuit)
        {
            // A previewed suit that is owned gets Icon_On, and a previewed locked one gets
            // Icon_Try.
            tagSpr.spriteName = haveThisSuit ? "Icon_On" : "Icon_Try";


        }

        // The four owned and previewed combinations give four action texts: cancel or change for
        // owned suits, Quxiao or get for locked ones.
        if (haveThisSuit)
        {
            descSpr.spriteName = isPreviewThisSuit ? "Text_Cancel" : "Text_Change";
        }
        else
        {
            descSpr.spriteName = isPreviewThisSuit ? "Text_Quxiao" : "Text_Get";
        }
    }
}
