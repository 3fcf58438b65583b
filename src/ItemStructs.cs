namespace StudyItemContainerShell
{
    /// <summary>
    /// The collectable items kept in the player's collection.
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
        }
    }
}
