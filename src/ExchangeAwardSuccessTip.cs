/// <summary>
/// Shows what a lantern gift exchange gave; its GiftAwardLogic lists the awards.
/// </summary>
public class ExchangeAwardSuccessTip : PopTip
{
    LanternShopPanelLogic lanternShopPanelLogic;

    /// <summary>
    /// Must run before Invoke_CloseExPanel, which forwards to the panel stored here.
    /// </summary>
    public void Init(LanternShopPanelLogic _lanternShopPanelLogic)
    {
        lanternShopPanelLogic = _lanternShopPanelLogic;
    }

    public void Bind(System.Collections.Generic.IDictionary<ChipType, int> _awardMap)
    {
        // Fills and shows the GiftAwardLogic on this same object before the tip itself is shown.
        GiftAwardLogic giftAwardLogic = GetComponent<GiftAwardLogic>();
        giftAwardLogic.Bind(_awardMap);
        giftAwardLogic.InitShow(true);
        Show(true);
    }

    public void Close()
    {
        Show(false);
    }

    public void Invoke_CloseExPanel()
    {
        lanternShopPanelLogic.Invoke_CloseExPanel();
    }
}
