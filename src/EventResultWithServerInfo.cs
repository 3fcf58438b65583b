/// <summary>
/// Callback that receives a ServerInfo value from an event.
/// </summary>
public delegate void EventResultWithServerInfo(ServerInfo _info);
