/*
 * Still obstacle that listens to its RoadHelpCollider while enabled; when the collider reports a
 * hit, it spawns a crash effect at the root and deactivates the whole root object.
 */
using UnityEngine;

/// <summary>
/// 不移动的柳树(带碰撞)
/// </summary>
public class ObstacleStaticSpilingLong : ObstacleStill
{
	public RoadHelpCollider HelpCollider;

	#region 事件处理

	void OnEnable()
	{
        HelpCollider.OnHitEvent += onHitChangeHandler;

        HelpCollider.Reset();
	}

	void OnDisable()
	{
        HelpCollider.OnHitEvent -= onHitChangeHandler;
	}

	private void onHitChangeHandler(bool _bHit)
	{
		//撞击时播放粒子
		if (_bHit)
		{
			GameObject _updown = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_CRASHOBSTACLE);
			_updown.transform.parent = this.ThisRoot.transform;
			_updown.transform.localPosition = new Vector3(0, 0.5f, 0);
			// Detaching the effect keeps it active after the root is deactivated on the next line.
			_updown.transform.parent = null;
			this.ThisRoot.SetActive(false);
		}
	}

	#endregion

}
