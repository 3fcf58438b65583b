using UnityEngine;

/// <summary>
/// The game's extension methods and shared helpers.
/// </summary>
public static class ExMethod
{
    /// <summary>
    /// Shows a value's text on a label.
    /// </summary>
    public static void SetText(this UILabel _label, object _value)
    {
        _label.text = _value == null ? string.Empty : _value.ToString();
    }

    /// <summary>
    /// Appends a value's text to a label.
    /// </summary>
    public static void AddText(this UILabel _label, object _value)
    {
        _label.text += _value == null ? string.Empty : _value.ToString();
    }
}
