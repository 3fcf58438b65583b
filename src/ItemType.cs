namespace GameLogicNew.ItemLogic
{
    /// <summary>
    /// The items, as int keys: IB* are bought before a run, IP* are the player's props, ICP* are
    /// picked up in a run. GetTypeByName/GetNameByType convert to and from their names.
    /// </summary>
    public class ItemType
    {
        public const int IBDash = 1;
        public const int IBPlane = 2;
        public const int IBMoreHP = 3;
        public const int IPDash = 4;
        public const int IPHealHP = 5;
        public const int IPShield = 6;
        public const int ICPDash = 7;
        public const int ICPPlane = 8;
        public const int ICPMagnet = 9;
        public const int ICPShield = 10;
        public const int ICPTitanDrug = 11;
        public const int ICPLottery = 12;

        private static readonly string[] names = { "", "IBDash", "IBPlane", "IBMoreHP", "IPDash", "IPHealHP", "IPShield",
            "ICPDash", "ICPPlane", "ICPMagnet", "ICPShield", "ICPTitanDrug", "ICPLottery" };

        public static int GetTypeByName(string _name)
        {
            return System.Array.IndexOf(names, _name);
        }

        public static string GetNameByType(int _type)
        {
            return _type > 0 && _type < names.Length ? names[_type] : "";
        }
    }
}
