/// <summary>
/// An int kept in memory only in its encoded form (ExMethod.IntEncry); it reads and writes as a
/// plain int.
/// </summary>
public struct Int
{
    private int encoded;

    public static implicit operator int(Int _value)
    {
        return _value.encoded.IntDecry();
    }

    public static implicit operator Int(int _value)
    {
        return new Int { encoded = _value.IntEncry() };
    }

    public override string ToString()
    {
        return ((int)this).ToString();
    }
}
