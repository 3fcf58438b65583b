using UnityEngine;

/// <summary>
/// One spring festival gift in the lantern shop: its lantern price, its awards (listed by the
/// GiftAwardLogic beside it) and the exchange button.
/// </summary>
public class GiftInLanternShop : MonoBehaviour
{
    public UILabel GiftPriceText;
    private int index;
    private LanternShopPanelLogic lanternShopPanelLogic;
    private LanternLogic lanternLogic;

    public void InitGiftShow(LanternShopPanelLogic _lanternShopPanelLogic, LanternLogic _lanternLogic, int _index)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
        lanternLogic = _lanternLogic;
        index = _index;
        GiftPriceText.SetText("x" + _lanternLogic.LanternGiftMap[_index].Key);
        GiftAwardLogic giftAwardLogic = GetComponent<GiftAwardLogic>();
        giftAwardLogic.Bind(_lanternLogic.LanternGiftMap[_index].Value);
        giftAwardLogic.InitShow(false);
    }

    /// <summary>
    /// Pays the lanterns and gives the awards, marking a one-time gift as taken ("Gifts" + index);
    /// without enough lanterns the fail tip opens instead.
    /// </summary>
    public void Invoke_GiftExchange()
    {
        var gift = lanternLogic.LanternGiftMap[index];
        if (GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount >= gift.Key)
        {
            GameRunningData.m_pIns.LanternExchange(StudyItemType.LANTERN, gift.Key);
            foreach (var award in gift.Value)
            {
                GameRunningData.m_pIns.AcceptReward(award.Key, award.Value);
            }
            if (lanternLogic.ExOneTimesGift.Contains(index))
            {
                LocalInfoLogic.m_pIns.SetInt("Gifts" + index, 1);
            }
            lanternShopPanelLogic.RefreshLanternNum();
            lanternShopPanelLogic.GiftsExchangeStateInit();
            lanternShopPanelLogic.Bind(gift.Value);
        }
        else
        {
            lanternShopPanelLogic.ShowExPanel();
        }
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
