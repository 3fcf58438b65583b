/// <summary>
/// The game's play modes, one value per mode.
/// </summary>
public enum GAME_MODE
{
    ENDLESS_MODE,
    LEVEL_MODE,
    RANK_MODE,
    PK_MODE,
    QINZI_MODE,
}
