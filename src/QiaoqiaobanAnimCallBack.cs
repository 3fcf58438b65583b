/*
 * Receives animation events and forwards each to the assigned ObstacleQiaoqiaoban's
 * RndNextLeftBaozhen or RndNextRightBaozhen.
 */
using UnityEngine;

public class QiaoqiaobanAnimCallBack : MonoBehaviour 
{
	// 壳对象
	[SerializeField]
	private ObstacleQiaoqiaoban qiaoqiaoban;

	// 动画回调处理
	public void _event_left_rnd()
	{
		qiaoqiaoban.RndNextLeftBaozhen();          
	}
	public void _event_right_rnd()
	{
		qiaoqiaoban.RndNextRightBaozhen();
	}

}
