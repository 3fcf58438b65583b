/// <summary>
/// Stores the current and previous game mode and reports whether the current one equals a given
/// mode; the previous mode is kept only for callers to read.
/// </summary>
public class GameModeControl
{
	private GameModeControl()
	{
	}

	/// <summary>
	/// Plain storage: setting CurGameMode does not update this, so callers must record the previous
	/// mode themselves.
	/// </summary>
	public GAME_MODE LastGameMode
	{
		get
		{
			return lastGameMode;
		}
		set
		{
			lastGameMode = value;
		}
	}

	public GAME_MODE CurGameMode
	{
		get
		{
			return curGameMode;
		}
		set
		{
			curGameMode = value;
		}
	}

	public bool IsInRankMode()
	{
		return CurGameMode == GAME_MODE.RANK_MODE;
	}

	public bool IsInLevelMode()
	{
		return CurGameMode == GAME_MODE.LEVEL_MODE;
	}

	public bool IsInEndlessMode()
	{
		return CurGameMode == GAME_MODE.ENDLESS_MODE;
	}

	public bool IsInPKMode()
	{
		return CurGameMode == GAME_MODE.PK_MODE;
	}

	public bool IsInQinZiMode()
	{
		return CurGameMode == GAME_MODE.QINZI_MODE;
	}

	private GAME_MODE lastGameMode;

	private GAME_MODE curGameMode;
}
