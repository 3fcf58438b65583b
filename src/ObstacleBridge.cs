using UnityEngine;

/// <summary>
/// 桥
/// 可停不可撞
/// </summary>
public class ObstacleBridge : ObstacleStill
{
	/// <summary>
	/// 不显示
	/// </summary>
	public override void OnBecameInvisible()
	{
	}


	/// <summary>
	/// 显示
	/// </summary>
	public override void OnBecameVisible()
	{
	}
}
