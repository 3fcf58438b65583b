using UnityEngine;

/// <summary>
/// 任静物
/// 可停
/// </summary>
public abstract class ObstacleStill : ObstacleBase
{
	/// <summary>
	/// 不显示
	/// </summary>
	public virtual void OnBecameInvisible()
	{
		//关闭碰撞
        if (GetComponent<Collider>() != null)
			GetComponent<Collider>().enabled = false;
	}


	/// <summary>
	/// 显示
	/// </summary>
	public virtual void OnBecameVisible()
	{
		//开启碰撞
		if (GetComponent<Collider>() != null)
			GetComponent<Collider>().enabled = true;
	}
}
