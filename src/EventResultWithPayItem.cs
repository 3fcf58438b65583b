/// <summary>
/// Callback that receives the pay item an event concerns.
/// </summary>
public delegate void EventResultWithPayItem(PayItem _item);
