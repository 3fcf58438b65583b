/// <summary>
/// Callback that receives an event's results as an array of strings.
/// </summary>
public delegate void EventResult(string[] _params);
