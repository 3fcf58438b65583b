/// <summary>
/// Callback for an event that carries no result values.
/// </summary>
public delegate void EventResultNoParam();
