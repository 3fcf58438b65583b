/// <summary>
/// The App Store channel: the same products as the Android one, with the store's answers coming
/// back through the iOS bridge (PGIOSManager) to the receiver.
/// </summary>
public class PayApple : PayBase
{
    public override void InitData()
    {
        channelName = "Apple";
        itemList = new PayThreeNet().itemList;
    }

    public override void InitPlugin(string _receiverName, string _receiveMethod)
    {
        PGIOSManager.Ins.RegistCallback(ALBERIXManager.sharedInstance, _receiveMethod);
    }
}
