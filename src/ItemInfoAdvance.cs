namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// One level of an item: what it does (EffectValue: seconds, or HP for heal items), its price
    /// there and the price of the next level.
    /// </summary>
    public class ItemInfoAdvance
    {
        public float EffectValue;
        public CurrencyTypeValuePair[] Price;
        public CurrencyTypeValuePair[] UpgradePrice;
    }
}
