/*
 * Fills one lantern-shop entry for a suit and handles its exchange. InitSuitShow reads the role
 * and suit numbers from LanternLogic.RoleClothesMap at the given index, builds the config key from
 * them, and stores the index and both panels. Invoke_ClothesExchange later uses these to check the
 * lantern count, pay, record and unlock the suit.
 */
using UnityEngine;
using System;
public class SuitItemInLanternShop : MonoBehaviour {

    public UILabel SuitNameTxt;
    public UILabel SuitDescTxt;
    public UISprite SuitIcon;
    public UILabel ClothesPriceText;
    private int index;
    private LanternShopPanelLogic lanternShopPanelLogic;
    private LanternLogic lanternLogic;

    public void InitSuitShow(LanternShopPanelLogic _lanternShopPanelLogic,LanternLogic _lanternLogic,int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        lanternLogic = _lanternLogic;

        int roleserialNum=_lanternLogic.RoleClothesMap[_index].RoleNum;
        int suitNum = _lanternLogic.RoleClothesMap[_index].SuitNum;

        index = _index;


        // Suit config keys join role and suit numbers with an underscore: role 3, suit 2 gives
        // "3_2".
        SuitInfo suitInfo = Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[roleserialNum + "_" + suitNum];

        SuitNameTxt.SetText(suitInfo.Name);


        // The "X" placeholder in the effect text is replaced by the suit's ConfigValue.
        SuitDescTxt.SetText(suitInfo.SpecialEffStr.Replace("X", suitInfo.ConfigValue.ToString()));
        SuitIcon.spriteName = IconTool.GetNewRoleIconName(roleserialNum,string.Empty);
        ClothesPriceText.SetText("x" + _lanternLogic.RoleClothesMap[_index].LanternNeed);
    }
   
    public void Invoke_ClothesExchange()
    {
        // Holding exactly the required number of lanterns is enough; with fewer, only the fail
        // panel opens, and the button sound plays in both cases.
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= lanternLogic.RoleClothesMap[index].LanternNeed)
        {
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, lanternLogic.RoleClothesMap[index].LanternNeed);
            // Stores the exchanged state locally under "Clothes" plus this entry's index.
            LocalInfoLogic.m_pIns.SetInt("Clothes" + index, 1);
			lanternShopPanelLogic.RefreshLanternNum ();
            Singleton<ChangeSuitManager>.Instance.UnlockRoleOneSuit(lanternLogic.RoleClothesMap[index].RoleNum, lanternLogic.RoleClothesMap[index].SuitNum);
            lanternShopPanelLogic.ClothesExchangeStateInit();

            int roleIndex = lanternLogic.RoleClothesMap[index].RoleNum;
            // The event text joins the role's name and the suit's name.
            string suitInfo = SuitCharacterPanel.m_pInstance.RoleNameMap[roleIndex] + "的" + Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[roleIndex + "_" + lanternLogic.RoleClothesMap[index].SuitNum].Name;
            CollectInfoManager.instance.BuyNewClotheEvent("LanternExchange", suitInfo);
        }
        else
        {
            lanternShopPanelLogic.ShowExPanel();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }



}
