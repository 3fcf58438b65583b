/*
 * Plays the current hero's look-back clip once on the active role model. It does nothing while
 * RoleControl reports the plane animation, a continued attack or a boss attack.
 */
using UnityEngine;

public class RoleLookBack : MonoBehaviour {
	public static RoleLookBack m_pIns = null;
	
	public Animation m_animation;
	public CharacterState m_characterState = CharacterState.Running;
	float m_lookBackAnimationSpeed = 1.0f;
	float				m_animSpeedRatio = 1.0f;
	
	#region life cycle
	void Awake() {
		m_pIns = this;
	}
	#endregion
	
	public void LookBack() {
		if(RoleControl.m_pIns.PlaneAnimFlag){
			return ;
		}
		
		if (RoleControl.m_pIns.IsContinueAttack || RoleControl.m_pIns.attackBoss == true) {
			return ;
		}
		
		// Fetched on every call from the current animation event's object, so it always targets
		// the model that is active now.
		m_animation = RoleLogic.m_pIns.m_CurrentAnimEvent.transform.GetComponent<Animation>();
        string animName = HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetLookBackAnimName();
        
		// Speed is the base 1.0 times the shared ratio, so changing m_animSpeedRatio scales
		// look-back and run clips alike.
		m_animation[animName].speed = m_lookBackAnimationSpeed * m_animSpeedRatio;
		m_animation[animName].wrapMode = WrapMode.Once;
		m_animation.Play(animName);
	}
	
	/// <summary>
	/// Returns to the looping run clip at RoleControl's run speed, scaled by the same ratio.
	/// </summary>
	void playRunAnim() {
		m_characterState = CharacterState.Running;
		
		m_animation["run"].speed = RoleControl.m_pIns.m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].wrapMode = WrapMode.Loop;
		m_animation.Play("run");
	}
	
}
