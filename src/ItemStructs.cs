namespace StudyItemContainerShell
{
    /// <summary>
    /// The collectable items kept in the player's collection: the role chips (numbered as in
    /// ChipType), lanterns, the fruits and numbers picked up in a run, and the PK medal
    /// chips (numbered as in ChipType).
    /// </summary>
    public class ItemStructs
    {
        public enum StudyItemType
        {
            FatherChip,
            MotherChip,
            SugarChip,
            XiaoMingChip,
            MeiXianChip,
            PanadaChip,
            LANTERN,
            Apple,
            Banana,
            Grape,
            Pear,
            Watermelon,
            Number0,
            Number1,
            Number2,
            Number3,
            Number4,
            Number5,
            Number6,
            Number7,
            Number8,
            Number9,
            Cu = 102,
            Ag = 103,
            Au = 104,
        }
    }
}
