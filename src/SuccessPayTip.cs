/// <summary>
/// What a paid purchase or a watched reward video gave: the currency's icon and the amount.
/// </summary>
public class SuccessPayTip : PopTip
{
    public UILabel TitleTxt;
    public UISprite AwardIcon;
    public UILabel AwardNumTxt;

    public void ShowSuccessBuy(CURRENCY_TYPE _type, int _number, int _index)
    {
        showAward("购买成功", _type, _number);
    }

    public void ShowSuccessInVideoAdv(CURRENCY_TYPE _type, int _number, int _index)
    {
        showAward("观看视频奖励", _type, _number);
    }

    void showAward(string _title, CURRENCY_TYPE _type, int _number)
    {
        TitleTxt.SetText(_title);
        AwardIcon.spriteName = IconTool.GetIconName(_type);
        AwardNumTxt.SetText("X" + _number);
        Show(true);
    }

    public void Invoke_CloseSuccessBuy()
    {
        popPackageLogic.Invoke_CloseSuccessBuy();
    }
}
