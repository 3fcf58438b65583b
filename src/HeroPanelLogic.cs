/*
 * Unity component that exposes a static instance and passes hero activate and unlock requests, by
 * role type, to the shared running data.
 */
using UnityEngine;

public class HeroPanelLogic : MonoBehaviour
{
	private void Awake()
	{
		// Set in Awake so that other scripts' Start methods can use it; a second instance replaces
		// the reference.
		m_pIns = this;
	}

	public void Invoke_HeroSkillPanel()
	{
	}

	public void Invoke_HeroItemPanel()
	{
	}

	public void Invoke_ActiveHero(int _curRoleType)
	{
		GameRunningData.m_pIns.ActiveHero(_curRoleType);
	}

	public void Invoke_UnlockHero(int _curRoleType)
	{
		GameRunningData.m_pIns.UnlockHero(_curRoleType);
	}

	private void Start()
	{
		init();
	}

	private void init()
	{
		GameRunningData.m_pIns.OnChangeCurHeroEvent += delegate(int _curRoleType)
		{
		};
	}

	public int CurRoleType;

	public static HeroPanelLogic m_pIns = null;
}
