namespace GameLogicNew.RoleLogicNew
{
    /// <summary>
    /// The heroes, as int keys of the hero maps; GetTypeByName/GetNameByType convert to and from
    /// the names used in the data files.
    /// </summary>
    public class HeroType
    {
        public const int BHSon = 1;
        public const int BHFather = 2;
        public const int BHMother = 3;
        public const int Sugar = 4;
        public const int XiaoMing = 5;
        public const int MeiXian = 6;
        public const int IronFaceMan = 7;
        public const int Panada = 8;

        private static readonly string[] names = { "", "BHSon", "BHFather", "BHMother", "Sugar", "XiaoMing", "MeiXian", "IronFaceMan", "Panada" };

        /// <summary>
        /// All heroes in order.
        /// </summary>
        public static readonly int[] All = { BHSon, BHFather, BHMother, Sugar, XiaoMing, MeiXian, IronFaceMan, Panada };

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
