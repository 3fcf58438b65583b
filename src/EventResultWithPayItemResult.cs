/// <summary>
/// Callback that receives a pay item and a bool result for it.
/// </summary>
public delegate void EventResultWithPayItemResult(PayItem _item, bool _result);
