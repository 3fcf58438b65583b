/// <summary>
/// The small VIP panel: the tier held and what the next tier gives for one kind of benefit, with
/// the button that buys the next tier.
/// </summary>
public class VipTip : PopTip
{
    public UISprite VipLevelSprite;
    public UILabel CurLevelTxt;
    public UILabel BuffTxt;

    public void ShowCurVipTipInfo(VipBuffType _type, string _levelTag, int _curLevel, Vip _nextVip)
    {
        VipLevelSprite.spriteName = _levelTag;
        CurLevelTxt.SetText(_curLevel == 0 ? "尚未开通VIP" : "VIP" + _curLevel);
        switch (_type)
        {
            case VipBuffType.Coin:
                BuffTxt.SetText("金币加成" + (int)(_nextVip.UPCoinRate4Show * 100 + 0.5f) + "%");
                break;
            case VipBuffType.PKFree:
                BuffTxt.SetText("每日免费PK" + _nextVip.PKFreeCount + "次");
                break;
            case VipBuffType.ReviveFree:
                BuffTxt.SetText("每日免费复活" + _nextVip.ReviveFreeCount + "次");
                break;
            case VipBuffType.PropTime:
                BuffTxt.SetText("道具时间延长" + (int)(_nextVip.PropExTimeLongRate4Show * 100 + 0.5f) + "%");
                break;
        }
        Show(true);
    }

    public void Invoke_BuyVip()
    {
        popPackageLogic.Invoke_ButtomVipTipBuy();
    }
}
