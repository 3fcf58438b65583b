/// <summary>
/// ServerControl's answer to the device's server settings.
/// </summary>
public partial class ServerControl
{
    /// <summary>
    /// Asks the channel control server, at the url the device named, for this channel's switches.
    /// </summary>
    void CallBack2Java(string _idg, string _secretKey, string _url)
    {
        if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
        {
            channelID = ((PayThreeNet)ALBERIXManager.sharedInstance.payInfo).GetChannelID();
        }
        StartCoroutine(RequestServer(_url + "?idg=" + _idg + "&key=" + _secretKey + "&channel_id=" + channelID));
    }
}
