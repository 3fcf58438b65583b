/*
 * Drives the parent-child mode pages (a rules, a goal and a result page chosen by
 * ChangeQinZiStateShow), plus the live score strip on the main panel and the end-of-match result
 * widgets. Awake copies widget references out of MainPanelLogic and QinZiResultPanelLogic, so the
 * result labels written here are that panel's own objects. A match runs Invoke_StartQinZi,
 * Invoke_StartQinZiGame, ShowFirstGame, then ShowSecondGame with ChangeGoalNumber updates, then
 * ShowResult and ShowLottoryResult. The return button and exit tip decide how to leave at each
 * stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class QinZiPanelLogic : BaseWin {
	static QinZiPanelLogic _pIns = null;
	/// <summary>
	/// When empty, the getter only asks UILogic to register the panel and relies on Awake assigning
	/// _pIns through the private setter; if that does not happen, null is returned.
	/// </summary>
	public static QinZiPanelLogic m_pIns
	{
		get
		{
			if(_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.QINZI_PANEL,"QinZiPanel");
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}

	/// <summary>
	/// ChangeQinZiStateShow activates element (int)state - 1, so QinZiState values must start at 1
	/// and follow this array's order.
	/// </summary>
	public GameObject[] QinZiTreeStateObj;

	public UILabel RegulationTxt;
	public Animation ShowGoalAnim;
	
	public UILabel GameNumberTxt;
	public UILabel GoalTxt;
	public UILabel ParentOrChildTxt;

	//////////------------------   Result   -------------------------------
	public UILabel ParentOrChildTxt2;
	/// <summary>
	/// These result fields are filled in Awake from QinZiResultPanelLogic, so they share that
	/// panel's widgets and arrays.
	/// </summary>
	UILabel[] GameGoalContext;
	UILabel[] ResultName;
	UILabel FormerResultNumber;
	UILabel LatterResultNumber;
	GameObject[] FormerPicObj;
	GameObject[] LatterPicObj;
	GameObject[] FormerNamePic;
	GameObject[] LatterNamePic;
	UILabel FormerRoleName;
	UILabel LatterRoleName;
	Animation GameResultAnim;
	Animation[] WinAnim;
	GameObject[] TimeShort;
	public UILabel AwardAbide;
	Animation[] ScoreAnim;
	GameObject[] FailLine;
	UISprite[] GoalIcon;
	public UILabel LottoryResultTxt;

	QinZiExitTip _qinZiExitTipObj;
	/// <summary>
	/// Set when exit is confirmed from the pause or finish panel; nothing in this class clears it.
	/// </summary>
	public bool QinZiExitFromGame = false;

	

	////// mainpanel score show
	UILabel FormerScore;

	/// <summary>
	/// 'Former' is the player of the first game and 'latter' the one now playing; these main-panel
	/// widgets come from MainPanelLogic in Awake.
	/// </summary>
	UILabel LatterScore;

	UISprite FormerName;

	UISprite LatterName;

	UISprite ExceedPic;

	GameObject FormerDesc;

	UISprite GameIcon;

	Animation ExceedAnim;

	/// <summary>
	/// Registered by other components; entering a game hides the first list and shows the second,
	/// and ExitQinZiReset reverses both.
	/// </summary>
	IList<GameObject> QinZiHideObjLst = new List<GameObject>();
	IList<GameObject> QinZiShowObjLst = new List<GameObject>();

	QinZiState curQinZiState = QinZiState.REGULATION;
	void Awake()
	{
		m_pIns = this;

		FormerScore = MainPanelLogic.m_pIns.FormerScore;
		LatterScore = MainPanelLogic.m_pIns.LatterScore;
		FormerName = MainPanelLogic.m_pIns.FormerName;
		LatterName = MainPanelLogic.m_pIns.LatterName;
		ExceedPic = MainPanelLogic.m_pIns.ExceedPic;
		FormerDesc= MainPanelLogic.m_pIns.FormerDesc;
		GameIcon = MainPanelLogic.m_pIns.GameIcon;
		ExceedAnim = MainPanelLogic.m_pIns.ExceedAnim;

		GameGoalContext = QinZiResultPanelLogic.m_pIns.GameGoalContext;
		ResultName = QinZiResultPanelLogic.m_pIns.ResultName;
		FormerResultNumber = QinZiResultPanelLogic.m_pIns.FormerResultNumber;
		LatterResultNumber = QinZiResultPanelLogic.m_pIns.LatterResultNumber;
		FormerPicObj = QinZiResultPanelLogic.m_pIns.FormerPicObj;
		LatterPicObj = QinZiResultPanelLogic.m_pIns.LatterPicObj;
		FormerNamePic = QinZiResultPanelLogic.m_pIns.FormerNamePic;
		LatterNamePic = QinZiResultPanelLogic.m_pIns.LatterNamePic;
		FormerRoleName = QinZiResultPanelLogic.m_pIns.FormerRoleName;
		LatterRoleName = QinZiResultPanelLogic.m_pIns.LatterRoleName;
		GameResultAnim = QinZiResultPanelLogic.m_pIns.GameResultAnim;
		WinAnim = QinZiResultPanelLogic.m_pIns.WinAnim;
		TimeShort = QinZiResultPanelLogic.m_pIns.TimeShort;
		ScoreAnim = QinZiResultPanelLogic.m_pIns.ScoreAnim;
		FailLine = QinZiResultPanelLogic.m_pIns.FailLine;
		GoalIcon = QinZiResultPanelLogic.m_pIns.GoalIcon;

	}

	public void RegistQinZiHide(GameObject _obj)
	{
		QinZiHideObjLst.Add(_obj);
	}

	public void RegistQinZiShow(GameObject _obj)
	{
		QinZiShowObjLst.Add(_obj);
	}

	/// <summary>
	/// All state objects are turned off first so only the chosen page stays active; e.g. a state
	/// with value 1 shows element 0. Entering GOAL replays ShowGoalAnim.
	/// </summary>
	public void ChangeQinZiStateShow(QinZiState _state)
	{
		for (int i = 0; i < QinZiTreeStateObj.Length; i++)
		{
			QinZiTreeStateObj[i].SetActive(false);
		}		
		curQinZiState = _state;
		QinZiTreeStateObj[(int)_state-1].SetActive(true);

		if(_state==QinZiState.GOAL)
		{
			ShowGoalAnim.Play();
		}
	}

	// 大厅 -- 跳入亲自模式场景
	public void Invoke_StartQinZi()
	{
		if (TutorialManager.m_pIns.m_Enable) return;
		// CurrentGameNum 0 means no game has started, which lets Invoke_QinZiReturnBtn leave
		// without the exit tip.
		QinZiLogic.m_pIns.CurrentGameNum = 0;
		ShowTimeShort(false);
		QinZiLogic.m_pIns.IsInQinZiMode = true;
		ChangeQinZiStateShow(QinZiState.REGULATION);
		RegulationTxt.SetText( QinZiConfig.RuleDesc);
		CollectInfoManager.GameLogin();
		if (DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
		{
			UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
			DailyLogPanel.m_pIns.ShowDailyLog();
			UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
		}
		else
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
		}
		SoundController.m_pIns.PlaySoundByName("Button",false); 
	}

	public void Invoke_StartQinZiGame()
	{
        TimeLimitActivityColdDown.instance.m_bIsStart = true;
        QinZiLogic.m_pIns.StartQinZiGame();
        ChangeQinZiStateShow(QinZiState.GOAL);
		GameNumberTxt.SetText("第一局");
		SoundController.m_pIns.PlaySoundByName("Button",false); 
	}

	public void StartSecondQinZiGame()
	{
		GameNumberTxt.SetText("第二局");
	}

	public void UpdateGoalShow(string _goal,string _whitchOne,string _WhitchDesc)
	{
		GoalTxt.SetText(_goal);
		ParentOrChildTxt.SetText(_whitchOne);
		ParentOrChildTxt2.SetText(_WhitchDesc);
	}

	/// <summary>
	/// _state true describes the player given by _qinziInfo.IsChild, false the other one; e.g.
	/// IsChild true with _state false reads the WitchPlayDesMap entry for false.
	/// </summary>
	public void UpdateGoalShow(QinZiLogic.QinZiInfo _qinziInfo,bool _state)
	{
		QinZiConfig.GoalDescUp _onceItem = QinZiConfig.WitchPlayDesMap[_qinziInfo.IsChild];
		if(!_state) _onceItem = QinZiConfig.WitchPlayDesMap[!_qinziInfo.IsChild];
		UpdateGoalShow(QinZiConfig.GoalDescMap[_qinziInfo.CurGoal].GoalStr,
		               _onceItem.Desc1,_onceItem.Desc2);
	}

	public void Invoke_ContinueIntoQinZiGame()
	{
		for (int i = 0; i < QinZiHideObjLst.Count; i++)
		{
			QinZiHideObjLst[i].SetActive(false);
		}
		for (int i = 0; i < QinZiShowObjLst.Count; i++)
		{
			QinZiShowObjLst[i].SetActive(true);
		}

		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.QINZI_PANEL);

		UnLockCharacterWin.m_pInstance.OnExit();
		SoundController.m_pIns.PlaySoundByName("Button",false);
	}

	public void ExitQinZiReset(){
		for (int i = 0; i < QinZiHideObjLst.Count; i++)
		{
			QinZiHideObjLst[i].SetActive(true);
		}
		for (int i = 0; i < QinZiShowObjLst.Count; i++)
		{
			QinZiShowObjLst[i].SetActive(false);
		}
	}

	string getRoleName(int _roleType){
		return RolePropertyManager.m_pIns.GetRoleName(_roleType);
	}

	/// <summary>
	/// Whoever has IsChild set in _childInfo takes the former side. If so, the child's result and
	/// role go first and the win flag passes through; otherwise the parent goes first and the flag
	/// is inverted, because showLoseOrWinPic asks whether the former side won.
	/// </summary>
	public void ShowResult(bool _childWin,QinZiLogic.QinZiInfo _childInfo,QinZiLogic.QinZiInfo _parentInfo){

		showGoalIcon(_childInfo.CurGoal);

		for (int i = 0; i < GameGoalContext.Length; i++) {
			// ResultName is read with the same index, so it must be at least as long; a goal
			// missing from GoalDescMap falls back to a default GoalDesc.
			GameGoalContext[i].SetText( ExMethod.GetValueByKey(QinZiConfig.GoalDescMap,_childInfo.CurGoal,new QinZiConfig.GoalDesc()).GoalStr);
			ResultName[i].SetText(ExMethod.GetValueByKey(QinZiConfig.GoalDescMap,_childInfo.CurGoal,new QinZiConfig.GoalDesc()).FinishStr);
		}
		if(_childInfo.IsChild)
			{
			FormerResultNumber.SetText(_childInfo.Result);
			LatterResultNumber.SetText(_parentInfo.Result);

		// Name pictures are set only after showLoseOrWinPic, which turns them all off.
		showLoseOrWinPic(_childWin);

		FormerNamePic[0].SetActive(true);
		LatterNamePic[1].SetActive(true);

		FormerRoleName.SetText( getRoleName(_childInfo.RoleType));
		LatterRoleName.SetText(getRoleName(_parentInfo.RoleType))	;	
			}
		else
			{
			FormerResultNumber.SetText(_parentInfo.Result);
			LatterResultNumber.SetText(_childInfo.Result);

		showLoseOrWinPic(!_childWin);

		FormerNamePic[1].SetActive(true);
		LatterNamePic[0].SetActive(true);

		FormerRoleName.SetText( getRoleName(_parentInfo.RoleType));
		LatterRoleName.SetText(getRoleName(_childInfo.RoleType));
			}

		QinZiResultPanelLogic.m_pIns.ShowResult(_childWin,_childInfo,_parentInfo);

		GameResultAnim.Play();

		AwardAbide.SetText(ExMethod.GetValueByKey(QinZiConfig.IsChildWinAbideMap,_childWin));
	}

	/// <summary>
	/// The clearing loop runs to FormerPicObj.Length, so LatterPicObj, FormerNamePic and
	/// LatterNamePic need at least that many elements.
	/// </summary>
	void showLoseOrWinPic(bool _formerWin){

		ScoreAnim[0].Stop();
		ScoreAnim[1].Stop();

		for (int i = 0; i < FormerPicObj.Length; i++) {
			FormerPicObj[i].SetActive(false);
			LatterPicObj[i].SetActive(false);

			FormerNamePic[i].SetActive(false);
			LatterNamePic[i].SetActive(false);
		}

		if(_formerWin)
		{
			FormerPicObj[1].SetActive(true);
			LatterPicObj[0].SetActive(true);
		   
			//anim ---------
			WinAnim[0].Play();
			ScoreAnim[0].Play();

			FailLine[0].SetActive(false);

			FailLine[1].SetActive(true);
			FailLine[1].GetComponent<Animation>().Play();
		}
		else{
			FormerPicObj[0].SetActive(true);
			LatterPicObj[1].SetActive(true);

			//anim ---------
			WinAnim[1].Play();
			ScoreAnim[1].Play();

			FailLine[0].SetActive(true);
			FailLine[0].GetComponent<Animation>().Play();
			FailLine[1].SetActive(false);
		}

	

	}

	void showGoalIcon(QinZiGameTarget _target)
	{
		for (int i = 0; i < GoalIcon.Length; i++) {

			GoalIcon[i].spriteName = ExMethod.GetValueByKey(QinZiConfig.GoalIconMap,_target);
		}
	}

	public GameObject QZSlot{get{
			return UILogic.m_pIns.GetQZLotteryPanel();
		}}

	public void ShowLottoryResult(string _resultString)
	{
		LottoryResultTxt.SetText(_resultString);
		ChangeQinZiStateShow(QinZiState.RESULT);
		QZSlot.SetActive(false);
		UILogic.m_pIns.BringIn(PANEL_NAME.QINZI_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
	}

	/// <summary>
	/// When shown, the warning sound follows 0.8 s later via MonoBehaviour.Invoke; hiding does not
	/// cancel a pending sound.
	/// </summary>
	public void ShowTimeShort(bool _show)
	{
		for (int i = 0; i < TimeShort.Length; i++) {
			TimeShort[i].SetActive(_show);		
		}

		if(_show)
			Invoke("timeShortSound",0.8f);
	}

    void timeShortSound()
	{
		SoundController.m_pIns.PlaySoundByName("Time Short");
	}

	QinZiExitTip qinZiExitTipObj
	{
		get
		{
			if(null == _qinZiExitTipObj)
			{
				_qinZiExitTipObj = PopPackageLogic.m_pIns.RegistTip<QinZiExitTip>("QinZiExitTip");
				_qinZiExitTipObj.Init(this);
			}
			return _qinZiExitTipObj;
		}
	}

	/// <summary>
	/// Branch order matters: after the second game's result the player leaves directly; during any
	/// game the exit tip asks first; before a game the rules page leaves and the goal page steps
	/// back to rules. E.g. CurrentGameNum 1 on RESULT shows the tip, while 0 on RESULT does
	/// nothing.
	/// </summary>
	public void Invoke_QinZiReturnBtn()
	{
		if(QinZiLogic.m_pIns.CurrentGameNum==2&&curQinZiState==QinZiState.RESULT)
			UILogic.m_pIns.BringLastPanelIn();

		else if(QinZiLogic.m_pIns.CurrentGameNum>0)
			{
			ExitInPlayQinZiGame();
			SoundController.m_pIns.PlaySoundByName("Button",false); 
			}
		else if(curQinZiState == QinZiState.REGULATION)
			{
			UILogic.m_pIns.BringLastPanelIn();
			}
		else if(curQinZiState == QinZiState.GOAL){

			ChangeQinZiStateShow(QinZiState.REGULATION);
			SoundController.m_pIns.PlaySoundByName("Button",false); 
			}

	}

	public void Invoke_QinZiExitYes()
	{
		QinZiLogic.m_pIns.IsInQinZiMode = false;
		qinZiExitTipObj.Show(false);
		// Only exits from the pause or finish panel set QinZiExitFromGame; the empty else leaves
		// it as it was.
		if(UILogic.m_pIns.CurPanelName == PANEL_NAME.PAUSE_PANEL || UILogic.m_pIns.CurPanelName ==PANEL_NAME.FINISH_PANEL)
			QinZiExitFromGame=true;
		else{
		}
		
		UILogic.m_pIns.BringLastPanelIn();

		ExitQinZiReset();
	}

	public void InvokeQinZiExitNo()
	{
		qinZiExitTipObj.Show(false);
		SoundController.m_pIns.PlaySoundByName("Button",false); 
	}

	public void ExitInPlayQinZiGame()
	{
		qinZiExitTipObj.Show(true);				
	}

	////----- Game Start
	public void ShowFirstGame(QinZiLogic.QinZiInfo _childInfo)
	{
		// In the first game only the current player's score applies, so the former description is
		// hidden and the latter label names who plays.
		GameIcon.spriteName = ExMethod.GetValueByKey(QinZiConfig.GoalIconMap,_childInfo.CurGoal);


		if(_childInfo.IsChild)
		{
			LatterName.spriteName = "Text_Baby Results";
		}
		else{
			LatterName.spriteName = "Text_FatherResults";
		}
		FormerDesc.SetActive(false);
	}

	/// <summary>
	/// The first game's result moves to the former side and the latter score restarts at 0.
	/// _childInfo.IsChild true means the child played first, so the child's Result and baby labels
	/// go to the former side.
	/// </summary>
	public void ShowSecondGame(QinZiLogic.QinZiInfo _parentInfo,QinZiLogic.QinZiInfo _childInfo)
	{

		LatterScore.SetText(0);

		if(_childInfo.IsChild)
		{
			FormerScore.SetText(_childInfo.Result);
			FormerName.spriteName = "Text_Baby Results1";
			LatterName.spriteName = "Text_FatherResults";

			ExceedPic.spriteName = "Text_More than Baby";
				
		}
		else
		{
			FormerScore.SetText(_parentInfo.Result);
			FormerName.spriteName = "Text_FatherResults1";
			LatterName.spriteName = "Text_Baby Results";

			ExceedPic.spriteName = "Text_More than parents";
		}

				FormerDesc.SetActive(true);
	}

	public void ChangeGoalNumber(int _num)
	{
		LatterScore.SetText(_num);
	}

	/// <summary>
	/// Latches LatterExceedFormer so the effect runs once; ResetMainPanelShow does not clear it and
	/// nothing in this class sets it false.
	/// </summary>
	public bool hide = false;

	public void ResetMainPanelShow(){  

		FormerScore.SetText(0);

		LatterScore.SetText(0);

		ExceedPic.gameObject.SetActive(false);
	}

	/// <summary>
	/// The picture hides after 3 s, but the animation object stays active until OnDisable turns it
	/// off.
	/// </summary>
	public void LatterExceedFormer(){

		if(hide)return;
			ExceedPic.gameObject.SetActive(true);
		ExceedAnim.gameObject.SetActive(true);
			ExceedAnim.Play();
		SoundController.m_pIns.PlaySoundByName("Highscore",false);
		hide = true;
		Invoke("hideExceed",3f);
	}

	void hideExceed(){
		ExceedPic.gameObject.SetActive(false);		
	}

	private void OnDisable() {
		if(ExceedAnim != null){

			this.ExceedAnim.gameObject.SetActive(false);
		}
	}
}
