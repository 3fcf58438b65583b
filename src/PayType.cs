/// <summary>
/// The products bought from the game, valued as the pay channel's product index
/// (ALBERIXManager.payInfo[(int)type]). Item23 is the 250-candy pack, sold as product 17; Item100 is the
/// all-hero package and Item30 the new-year package (the iron-face hero), products 100 and 230.
/// </summary>
public enum PayType
{
    Item1 = 1,
    Item2 = 2,
    Item3 = 3,
    Item4 = 4,
    Item5 = 5,
    Item9 = 9,
    Item10 = 10,
    Item11 = 11,
    Item15 = 15,
    Item16 = 16,
    Item17 = 17,
    Item23 = 17,
    Item100 = 100,
    Item30 = 230,
    Item31 = 231,
    Item32 = 232,
    Item33 = 233,
}
