/// <summary>
/// An int kept in memory only in its encoded form (ExMethod.IntEncry); it reads and writes as a
/// plain int.
/// </summary>
public struct Int
{
    private int encoded;
    private bool isSet;

    /// <summary>
    /// An Int never set reads 0.
    /// </summary>
    public static implicit operator int(Int _value)
    {
        return _value.isSet ? _value.encoded.IntDecry() : 0;
    }

    public static implicit operator Int(int _value)
    {
        return new Int { encoded = _value.IntEncry(), isSet = true };
    }

    public override string ToString()
    {
        return ((int)this).ToString();
    }
}
