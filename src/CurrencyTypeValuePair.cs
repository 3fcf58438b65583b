using System;

/// <summary>
/// An amount of one currency: a price, or what the player holds (then AddCurrency changes it and
/// tells OnCurrencyNumChange).
/// </summary>
public class CurrencyTypeValuePair
{
    public CURRENCY_TYPE CurrencyType { get; private set; }
    public Int CurrencyValue { get; private set; }
    public Action<int> OnCurrencyNumChange = (int _value) => { };

    public CurrencyTypeValuePair(CURRENCY_TYPE _type, int _value)
    {
        CurrencyType = _type;
        CurrencyValue = _value;
    }

    public void AddCurrency(int _delta)
    {
        CurrencyValue = CurrencyValue + _delta;
        OnCurrencyNumChange(CurrencyValue);
    }
}
