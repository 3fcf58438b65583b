/*
 * Builds one rank's award from its XML attributes: Coin and Gem default to zero, the Item list is
 * split on ';' into ItemAward entries, and one Chip pair becomes a ChipNeed.
 */
using System.Xml;

/// <summary>
/// What climbing past one rank pays: coins, gems, items ("ItemName:count;...") and role chips
/// ("ChipName:count").
/// </summary>
public class RankAward
{
    public class ItemAward
    {
        public int DType;
        public int DCount;
    }

    public int Coin;
    public int Gem;
    /// <summary>
    /// Left null when the Item attribute is missing or empty.
    /// </summary>
    public ItemAward[] Item;
    /// <summary>
    /// Left null when the Chip attribute is missing or empty.
    /// </summary>
    public ChipNeed ChipObj;

    public RankAward(XmlElement _element)
    {
        Coin = int.Parse(_element.GetAttributeValue("Coin", "0"));
        Gem = int.Parse(_element.GetAttributeValue("Gem", "0"));
        string items = _element.GetAttributeValue("Item", string.Empty);
        if (items != string.Empty)
        {
            string[] arr = items.Split(';');
            Item = new ItemAward[arr.Length];
            for (int i = 0; i < arr.Length; i++)
            {
                // Each entry must read "name:count"; the name maps to an item type and the count
                // to DCount.
                string[] pair = arr[i].Split(':');
                Item[i] = new ItemAward { DType = ItemLogic.ItemType.GetTypeByName(pair[0]), DCount = int.Parse(pair[1]) };
            }
        }
        string chip = _element.GetAttributeValue("Chip", string.Empty);
        if (chip != string.Empty)
        {
            string[] pair = chip.Split(':');
            ChipObj = new ChipNeed(pair[0].Convert2EnumType<StudyItemType>(), int.Parse(pair[1]));
        }
    }
}
