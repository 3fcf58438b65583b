using UnityEngine;

/// <summary>
/// 鳗鱼
/// </summary>
public class ObstacleMovingEel : ObstacleMove
{
	

	/// <summary>
	/// 重写初始化
	/// </summary>
	public override void Init()
	{
        // Replaces the base Init values rather than calling base.Init.
        TriggerMoveLength = 60;
        MoveRate = 12f;
	}
}
