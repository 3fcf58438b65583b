/*
 * Builds the end-of-match scene for the parent-child mode: the two players' role models enlarged
 * at an upper and a lower position, staggered firework effects near whichever side won, win and
 * fail poses, and the lottery start. Awake hides the panel, and QinZiPanelLogic borrows its widget
 * fields. ResultPanelShowModel records which models it changed. ResetPoss or ModelAndCameraReset
 * then restores their scale, hides them and destroys the clone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QinZiResultPanelLogic : BaseWin {
	static QinZiResultPanelLogic _pIns;
	public static QinZiResultPanelLogic m_pIns
	{
		get
		{
			if(_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZIRESULT_PANEL,"QinZiResultPanel");
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}

	public UILabel[] GameGoalContext;
	public UILabel[] ResultName;
	public UILabel FormerResultNumber;
	public UILabel LatterResultNumber;
	public GameObject[] FormerPicObj;
	public GameObject[] LatterPicObj;
	public GameObject[] FormerNamePic;
	public GameObject[] LatterNamePic;
	public UILabel FormerRoleName;
	public UILabel LatterRoleName;
	public Animation GameResultAnim;
	public Animation[] WinAnim;
	public GameObject[] TimeShort;
	public Animation[] ScoreAnim;
	public GameObject[] FailLine;
	public UISprite[] GoalIcon;
	public GameObject[] RoleModelCopy;

	Vector3 formerModelOri = new Vector3(0f,0f,0f);
	Vector3 latterModelOri = new Vector3(0f,0f,0f);
	/// <summary>
	/// Model indexes changed by ResultPanelShowModel, -1 when none; latterModel stays -1 when both
	/// players share a role, since a clone stands in.
	/// </summary>
	int formerModel = -1;
	int latterModel = -1;

	GameObject _roleRoot;

	GameObject roleRoot{get
		{
			if (null== _roleRoot)
			{
				_roleRoot = RoleModel.m_pIns.gameObject;
			}
			return _roleRoot;
		}}
	public bool InQinZiShowModel = false;

	GameObject modelCopy;

	void Awake()
	{
		m_pIns = this;
		gameObject.SetActive(false);
	}

	static int effectNumber = 5;
	float waitTime = 0f;
	
	static IDictionary<int,Vector3> EffectPositionMap = new Dictionary<int, Vector3>(){
		{1,new Vector3(0,248,0)},
		{2,new Vector3(-146,189,0)},
		{3,new Vector3(79,318,0)},
		{4,new Vector3(-140,318,0)},
		{5,new Vector3(180,150,0)}
	};

	
	/// <summary>
	/// Each coroutine adds 0.8 to the shared waitTime before its first yield, and StartCoroutine
	/// runs it that far at once, so effects appear at 0.8, 1.6, 2.4, 3.2 and 4.0 s. waitTime is
	/// zeroed after the last start for the next call.
	/// </summary>
	public void ShowQinZiEffect(bool _isUp){

		for (int i = 1; i <= effectNumber; i++) {
			StartCoroutine(createQinZiEffect(EffectPositionMap.GetValueByKey(i),_isUp));		
				
			if(i==effectNumber)waitTime=0f;
		}
	}
	
	IEnumerator createQinZiEffect(Vector3 _pos,bool _isUp){
		
		waitTime +=0.8f;
		yield return new WaitForSeconds(waitTime);
		
		
		GameObject eff = null;
		eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE_SMALL);
		eff.transform.parent = this.gameObject.transform;
		// Offsets are relative to this panel's local position; when the lower side won they move
		// 335 units down.
		if(_isUp)
		{
			eff.transform.localPosition = this.gameObject.transform.localPosition + _pos;
		}
		else{
			eff.transform.localPosition = this.gameObject.transform.localPosition + _pos + new Vector3(0,-335f,0);
		}

		SoundController.m_pIns.PlaySoundByName("FireWork");
		Destroy(eff,1.5f);
	}

	IEnumerator EffectWait(){
		yield return new WaitForSeconds(0.8f);
	}

	//////////////

	public void ResultPanelShowModel(int _formerRoleType,int _latterRoleType){

		// Arguments are model indexes (RoleType - 1). When both match, one model cannot fill two
		// slots, so a clone fills the lower one: in the mode it copies the former model and gets
		// the other player's suit, otherwise it copies RoleModelCopy[_latterRoleType].
		CameraController.m_pIns.MainPanelRoleResetCamera();
		CameraController.m_pIns.CharacterPanelRoleSetCamera();

		InQinZiShowModel =true;
		this[_formerRoleType].SetActive(true);
		this.formerModelOri = this[_formerRoleType].transform.localScale;
		this.formerModel = _formerRoleType;
		this[_formerRoleType].transform.localScale = new Vector3(2f,2f,2f);
		this[_formerRoleType].transform.localPosition = new Vector3(1.3f,2.5f,0f);
		if(_formerRoleType==_latterRoleType)
		{
			if(QinZiLogic.m_pIns && QinZiLogic.m_pIns.IsInQinZiMode)
			{
				modelCopy = GameObject.Instantiate(this[_formerRoleType],Vector3.zero,RoleModelCopy[_latterRoleType].transform.localRotation) as GameObject;
				modelCopy.GetComponent<HeroSuitManager>().ChangeSuit(QinZiLogic.m_pIns.ChildInfo.IsChild?QinZiLogic.m_pIns.ParentInfo.SuitIndex:QinZiLogic.m_pIns.ChildInfo.SuitIndex);			
			}else{
				modelCopy = GameObject.Instantiate(RoleModelCopy[_latterRoleType],Vector3.zero,RoleModelCopy[_latterRoleType].transform.localRotation) as GameObject;
			}
			modelCopy.transform.parent = roleRoot.transform;
			modelCopy.transform.localScale = new Vector3(2f,2f,2f);
			modelCopy.transform.localPosition = new Vector3(1.3f,-0.96f,0f);
		}
		else{
			this[_latterRoleType].SetActive(true);
			this.latterModelOri = this[_latterRoleType].transform.localScale;
			this.latterModel = _latterRoleType;
			this[_latterRoleType].transform.localScale = new Vector3(2f,2f,2f);
			this[_latterRoleType].transform.localPosition = new Vector3(1.3f,-0.96f,0f);
		}

		Invoke("winSound",0.8f);
	}

	void winSound()
	{
		SoundController.m_pIns.PlaySoundByName("Effext_Win");
	}

	/// <summary>
	/// Poses the winner despite its name; _isLatterFail true means the winner is on the former
	/// side, so only a same-role win by the latter side poses the clone. The index is passed back
	/// as a role type (+1).
	/// </summary>
	public void PlaySound(bool _isLatterFail,int _role,bool _same,bool _isNpc)
	{
		if(_same)
		{
			if(_isLatterFail)
			{				
				CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role+1,_isNpc);
			}
			else
			{				
				modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZi(_role+1,_isNpc);
			}
		}
		else
		{
			CharacterManager.m_pIns.GetPosAnim(_role).SetQinZi(_role+1,_isNpc);
		}

	}

	/// <summary>
	/// _NpcFail true means the loser is on the latter side, which is the clone when roles match.
	/// </summary>
	public void FailPlayAnim(bool _NpcFail,int _failRole,bool _same,bool _isNpc)
	{
		if(!_NpcFail)
			CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole+1,_isNpc);
		else
		{
			if(_same)
				modelCopy.transform.GetComponent<CharacterPanelRolePossAnim>().SetQinZiFail(_failRole+1,_isNpc);
		    else 
				CharacterManager.m_pIns.GetPosAnim(_failRole).SetQinZiFail(_failRole+1,_isNpc);
		}
	}

	/// <summary>
	/// E.g. child wins with _childInfo.IsChild true: the child is the former model, effects go up,
	/// and the loser pose goes to the parent on the latter side. _isSame compares QinZiLogic's
	/// stored infos, not these arguments.
	/// </summary>
	public void ShowResult(bool _childWin,QinZiLogic.QinZiInfo _childInfo,QinZiLogic.QinZiInfo _parentInfo)
	{
		if(_childInfo.IsChild)
		{
			ResultPanelShowModel(_childInfo.RoleType-1,_parentInfo.RoleType-1);		
			ShowQinZiEffect(_childWin);

		}else
		{
			ResultPanelShowModel(_parentInfo.RoleType-1,_childInfo.RoleType-1);	
			ShowQinZiEffect(!_childWin);
		}

		bool _isSame = QinZiLogic.m_pIns.ChildInfo.RoleType==QinZiLogic.m_pIns.ParentInfo.RoleType;

		if(_childWin){
			PlaySound(_childInfo.IsChild,_childInfo.RoleType-1,_isSame,false);
			FailPlayAnim(_childInfo.IsChild,_parentInfo.RoleType-1,_isSame,false);
		}else{
			PlaySound(!_childInfo.IsChild,_parentInfo.RoleType-1,_isSame,false);
			FailPlayAnim(!_childInfo.IsChild,_childInfo.RoleType-1,_isSame,false);
		}

		QinZiLogic.m_pIns.ChangeSuit();

	}

	public GameObject QZSlot{get{
			return UILogic.m_pIns.GetQZLotteryPanel();
		}}
	
	public void Invoke_StartQinZiLottory()
	{
		ResetPoss();

		QZSlot.SetActive(true);
		QZSlotManager.m_pIns.StartScroll(QinZiLogic.m_pIns.ChildWin);

	}

	public GameObject this[int _index]{get{
			return CharacterManager.m_pIns[_index];
		}}
	
	/// <summary>
	/// formerModel must already be set by ResultPanelShowModel; only latterModel is checked for -1.
	/// </summary>
	public void ResetPoss()
	{
		CharacterManager.m_pIns.GetPosAnim(formerModel).ResetQinZi();
		if(latterModel!=-1)CharacterManager.m_pIns.GetPosAnim(latterModel).ResetQinZi();
		ModelAndCameraReset();
	}

	/// <summary>
	/// Only scales are restored, not the positions set for the result view.
	/// </summary>
	public void ModelAndCameraReset()
	{
		CameraController.m_pIns.MainPanelRoleResetCamera();
		CameraController.m_pIns.CharacterPanelRoleSetCamera();		

		for (int i = 0; i < CharacterManager.m_pIns.GetHeroCount(); i++) {
			
			this[i].SetActive(false);
			Destroy(modelCopy);
		}

		if(formerModel!=-1)
			this[formerModel].transform.localScale = formerModelOri;
		if(latterModel!=-1)
			this[latterModel].transform.localScale = latterModelOri;
		formerModel=-1;
		latterModel=-1;
	}

}
