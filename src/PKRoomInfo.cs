using UnityEngine;

/// <summary>
/// One room on the PK entrance: its entry price or the free entries left, the mark of the PK in
/// progress in it, and its button, which enters it.
/// </summary>
public class PKRoomInfo : MonoBehaviour
{
    /// <summary>The room, 1 to 4.</summary>
    public int ModelID;
    public UISprite FeeIcon;
    public UILabel FeeTxt;
    /// <summary>The mark of the PK in progress here: the round reached.</summary>
    public UILabel ProgressTxt;

    public void Refresh()
    {
        int free = Singleton<VipRunningData>.Instance.GetcurRoomCount(ModelID);
        CurrencyTypeValuePair fee = PKLogic.m_pIns.GetRoomConfig(ModelID).Fee[0];
        FeeIcon.spriteName = IconTool.GetIconName(fee.CurrencyType);
        FeeTxt.SetText(free > 0 ? "免费" + free + "次" : fee.CurrencyValue.ToString());
    }

    /// <summary>
    /// Marks the room whose PK is in progress, with the round reached.
    /// </summary>
    public void ShowProgress()
    {
        bool inProgress = PKLogic.m_pIns.PKProgressInfoObj.CurModelID == ModelID;
        ProgressTxt.gameObject.SetActive(inProgress);
        if (inProgress)
        {
            ProgressTxt.SetText("第" + (PKLogic.FirstTurn + 1 - PKLogic.m_pIns.PKProgressInfoObj.TurnID) + "轮");
        }
    }

    public void CloseThisModel()
    {
        ProgressTxt.gameObject.SetActive(false);
    }

    /// <summary>
    /// Goes on with the PK in progress here, or pays the entry (a free one first) and starts one;
    /// when the player is short, the not-enough offer shows and nothing starts.
    /// </summary>
    public void Invoke_Enter()
    {
        if (PKLogic.m_pIns.PKProgressInfoObj.CurModelID != ModelID)
        {
            CurrencyTypeValuePair[] fee = PKLogic.m_pIns.GetRoomConfig(ModelID).Fee;
            if (!Singleton<VipRunningData>.Instance.CanEnterPKRoomFree(ModelID))
            {
                if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(fee))
                {
                    return;
                }
                GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(fee);
            }
            PKLogic.m_pIns.StartModel(ModelID);
        }
        PKEntrancePanelLogic.m_pIns.EnterModel();
    }
}
