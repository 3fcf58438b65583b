/*
 * Shows the champion screen after the player wins every round of a PK room. It reads the room's
 * champion awards from PKLogic as "type:value" strings and lays out one or two award slots, adding
 * a suit bonus to the displayed counts of Cu, Ag and Au chips. It then hands the awards to
 * PKLogic, closes the room on the entrance panel, marks progress finished, clears the history and
 * sends an analytics event per room. Restart returns to the PK entrance panel.
 */
using UnityEngine;

public class PKChampingPanel : BaseWin
{
    public static PKChampingPanel m_pIns = null;
    /// <summary>
    /// Award slot positions. The first icon sits left at x=-101 when two awards show, and is
    /// centered at x=0 when only one shows.
    /// </summary>
    private static Vector3 TWOAWARDPOS = new Vector3(-101, -130, 0);
    private static Vector3 ONEAWARDPOS = new Vector3(0, -130, 0);

    public UISprite[] AwardIcon;
    public UILabel[] AwardTxt;
    public UILabel[] AwardName;
    public UISprite ChampingIcon;


    private void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// 胜利状态下显示
    /// </summary>
    public void InitShow()
    {
        SoundController.m_pIns.PlaySoundByName("PK_Win", false);
        int tCurModelID = PKLogic.m_pIns.PKProgressInfoObj.CurModelID;
        // The loop below indexes this array up to AwardIcon.Length, so it needs at least that many
        // entries. An empty entry means the slot has no award.
        string[] tChampingAwards = PKLogic.m_pIns.GetAward(tCurModelID, 1, true);

        ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");

        // Starts from the two-award layout. Any empty slot in the loop recenters the first icon.
        AwardIcon[0].transform.localPosition = TWOAWARDPOS;

        for (int i = 0; i < AwardIcon.Length; ++i)
        {
            if (tChampingAwards[i] != string.Empty)
            {
                AwardIcon[i].gameObject.SetActive(true);
                // An award string is split into a type name and a count. For example, "Cu:5" gives
                // ChipType.Cu and 5.
                string[] tAward = tChampingAwards[i].Split(':');
                ChipType tCurType = tAward[0].Convert2EnumType<ChipType>();
                MailAwardIconTools.m_pIns.SetSprite(ref AwardIcon[i], tCurType, ATTACHICON_TYPE.MAIN);
                int tValue = int.Parse(tAward[1]);
                // 铜金银碎片
                if (GameRunningData.m_pIns.UseSuitSpecialEff(GameLogicNew.RoleLogicNew.HeroType.XiaoMing, 2))
                {
                    if (tCurType == ChipType.Ag || tCurType == ChipType.Au || tCurType == ChipType.Cu)
                    {
                        // The suit config key is the hero enum name plus "_2", giving
                        // "XiaoMing_2". With a ConfigValue of 3, "Cu:5" is shown as X8.
                        tValue += Singleton<ChangeSuitManager>.Instance
                                                            .ConfigInfo
                                                            .SuitConfigInfoMap[GameLogicNew.RoleLogicNew.HeroType.XiaoMing + "_" + 2]
                                                            .ConfigValue;
                    }
                }
                AwardTxt[i].SetText("X" + tValue);
                AwardName[i].SetText(tCurType.GetDesc());
            }
            else
            {
                AwardIcon[i].gameObject.SetActive(false);
                AwardIcon[0].transform.localPosition = ONEAWARDPOS;
            }
        }

        // The array is passed exactly as read. The suit bonus above only changed the displayed
        // number.
        PKLogic.m_pIns.AcceptAwards(tChampingAwards);
        // Model IDs are 1-based, while RoomInfo is indexed from 0.
        PKEntrancePanelLogic.m_pIns.RoomInfo[tCurModelID - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
        DJSEvent(tCurModelID);
    }

    public void Restart()
    {
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
		UILogic.m_pIns.ExPanel();
    }


    private Vector2 getIconSize(string _iconName)
    {
        // Gives a display size per icon name. Fragments and unknown names get 59x62, gold gets
        // 53x58 and candy gets 46x60.
        if (_iconName.StartsWith("Fragment_"))
        {
            return new Vector2(59, 62);
        }
        if (_iconName.Equals("Icon_Gold"))
        {
            return new Vector2(53, 58);
        }
        if (_iconName.Equals("Icon_Candy"))
        {
            return new Vector2(46, 60);
        }

        return new Vector2(59, 62);
    }

    private void DJSEvent(int _roomIndex)
    {
        // Room 1 to 3 map to their own event names. Any other ID, such as 4, falls through to the
        // university event.
        if (_roomIndex == 1)
        {
            CollectInfoManager.instance.PKEvent("Child_Champion");
        }
        else if (_roomIndex == 2)
        {
            CollectInfoManager.instance.PKEvent("Primary_Champion");
        }
        else if (_roomIndex == 3)
        {
            CollectInfoManager.instance.PKEvent("Senior_Champion");
        }
        else
        {
            CollectInfoManager.instance.PKEvent("University_Champion");
        }
    }
}
