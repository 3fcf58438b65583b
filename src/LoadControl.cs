/*
 * Registers itself as a singleton and runs startup in order: Main sets up the archive, then
 * ranking, UI, PK and tutorial logic. Start sets up road info, first with Init and then with
 * InitSync.
 */
using UnityEngine;

public class LoadControl : MonoBehaviour {

	public static LoadControl m_pIns = null;

	void Awake() {
		LoadControl.m_pIns = this;
	}

	// Use this for initialization
	void Main () {
		GameRunningData.m_pIns.InitArchiveLogic();

		RankLogic.m_pIns.Init();
		UILogic.m_pIns.Init();

		PKLogic.m_pIns.Init();
		
		init();
	}

	private void init() {
		if(TutorialManager.m_pIns.m_Enable)
		{
			// The tutorial dialog and tutorial road are set up only when the tutorial is enabled.
			TutorialDialogManager.m_pIns.Init();
			
			RoadInfoManager.GetSingleton().InitTutorialRoad();
		}
		
		// Grants one dash item only if the tutorial is enabled, the dialog node is -1 or lower,
		// and none are left.
		if(TutorialManager.m_pIns.m_Enable && TutorialDialogManager.m_pIns.TutorialDialogNode <= -1 && ItemClassManager.m_pIns.ItemRunningObj.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IPDash) < 1)
		{
			ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IPDash, 1, false);
		}
		
		PKTutorialDialogManager.m_pIns.Init();
	}

	void Start() {
		RoadInfoManager.GetSingleton().Init();
		RoadInfoManager.GetSingleton().InitSync();
	}
}
