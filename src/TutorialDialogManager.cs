/*
 * Runs the scripted tutorial as an ordered list of dialog entries loaded from CSV, each holding
 * text, RoleType, Direction and an action run when the player clicks past it.
 * TutorialDialogLogicNew shows the entry at DialogIndex in a prefab chosen from RoleType and
 * Direction. RecordNode then advances DialogIndex and saves a checkpoint. A click on the dialog's
 * mask calls Invoke_NextAction, which finishes the typing through UIDialogShow before running the
 * shown entry's action. Saved checkpoints 0, 1 and 2 map back to entries 14, 17 and 22 in
 * LoadTutorialInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialDialogManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the manager through this static reference.
    /// </summary>
    public static TutorialDialogManager m_pIns;

    /// <summary>
    /// Becomes 0, 1 or 2 once RecordNode moves DialogIndex to 14, 17 or 22.
    /// </summary>
    public int TutorialDialogNode = -1;             // 剧情记录（不记录剧情则存为-1）
    public readonly int TutorialKeyNode = 10;       // 剧情关键记录（进入游戏前）

    public readonly int TutorialBossNode = 17;     // 剧情记录（打boss部分不用读条攻击）

    /// <summary>
    /// Index of the next entry to show; after RecordNode it runs one ahead of the entry on screen.
    /// </summary>
    private int dialogIndex = 0;
    public List<GameObject> DialogPrefabLst;
    /// <summary>
    /// Built lazily by ContentLst and set back to null by the last entry's action.
    /// </summary>
    private List<Content> contentLst;

    public GameObject DialogObj;

    public GameObject ForceClickObj;
    private Animation forceClickAnim;

    public static readonly float FinishLinePosZ = 700;

    void Awake()
    {
        m_pIns = this;
        // TutorialManager.m_pIns must already be set here, so its Awake has to run before this
        // one.
        forceClickAnim = ForceClickObj.GetComponent<Animation>();

        if (TutorialManager.m_pIns.m_Enable)
            LoadTutorialInfo();       // 1. 读取存档点（无存档点存-1，有存档点则为记录的相关数值）
    }

    public void LoadTutorialInfo() {
        this.TutorialDialogNode = LocalInfoLogic.m_pIns.GetInt("TutorialDialogNode", -1);
        // A missing key gives -1. Any value other than 0, 1 or 2 restarts at entry 0 and zeroes
        // the tutorial revive count; a saved 1, for example, resumes at entry 17.
        switch (this.TutorialDialogNode) {
            case 0://跳过引导第一关引导直接到引导第二关
                this.DialogIndex = 14;
                break;
            case 1://跳过引导第二关引导直接到引导第三关
                this.DialogIndex = 17;
                break;
            case 2://跳过引导直接到引导第三关完成
                this.DialogIndex = 22;
                break;
            default:
                this.DialogIndex = 0;
                LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 0);
                break;
        }
    }

    public void SaveTutorialInfo()
    {
        LocalInfoLogic.m_pIns.SetInt("TutorialDialogNode", TutorialDialogNode);
    }

    // 存档点式的记录剧情
    public void RecordNode()
    {
        // Moves past the entry just shown, then maps the new index to a checkpoint. For example,
        // after entry 16 DialogIndex becomes 17 and the node becomes 1, which LoadTutorialInfo
        // turns back into 17. Below 14 the node is left unchanged.
        DialogIndex++;

        if (DialogIndex >= 22)            // 第三节引导
            TutorialDialogNode = 2;
        else if (DialogIndex >= 17)       // 第二节引导
            TutorialDialogNode = 1;
        else if (DialogIndex >= 14)       // 第一节引导
            TutorialDialogNode = 0;

        // Saves on every advance, even when the node did not change.
        this.SaveTutorialInfo();
    }

    /// <summary>
    /// Static, so handlers stay attached across instances. It is raised on each DialogIndex
    /// assignment, including the increment in RecordNode.
    /// </summary>
    public static event Action<int> OnDialogIndexChangeEvent = null;
    public int DialogIndex
    {
        get { return this.dialogIndex; }
        set
        {
            this.dialogIndex = value;
            if (OnDialogIndexChangeEvent != null)
                OnDialogIndexChangeEvent(value);
        }
    }

    // 情节内容初始化
    public List<Content> ContentLst
    {
        get
        {
            if (this.contentLst == null)
            {
                // Entries take CSV rows by number. Row 10 has no entry, so from row 11 on each
                // list position is one less than its row.
                IList<TutroailDialogContnet> _tutorialCsvLst = CSVTools.LoadAndAnalyse<TutroailDialogContnet>("CSV/TutroailDialog");
                this.contentLst = new List<Content> 
                { 
                    #region 引导第一关
                    new Content(_tutorialCsvLst[0], () => 
						{
							// Most actions chain: TutorialDialogLogic(-1) shows the entry at the
							// current DialogIndex, which RecordNode already moved one past the
							// entry being dismissed, and then plays a voice line.
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("Dad_","Waiting");
						}), 
                    new Content(_tutorialCsvLst[1], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("Mum_","Game Over");
						}), 
                    new Content(_tutorialCsvLst[2], () => 
						{
                            // Closes the dialog and brings in MAIN_PANEL. No next entry is shown
                            // here, so the tutorial continues only when other code calls
                            // TutorialDialogLogic.
                            destroyDialog();
                            UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
                            UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                            CameraController.m_pIns.CharacterPanelRoleResetCamera();
                            GameUIController.m_pIns._invoke_StartGame();
                            CharacterManager.m_pIns.HideAll();
                            MainPanelLogic.m_pIns.InitShow();
                            InitPanelLogic.m_pIns.UpdateStepBtnPos();
						}), 
                    new Content(_tutorialCsvLst[3], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("BigHead_","Grand Prix");
						}),
                    new Content(_tutorialCsvLst[4], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("MeiXian_","Game goals");
						}), 
                    new Content(_tutorialCsvLst[5], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("Dad_","Chase");
						}),
                    new Content(_tutorialCsvLst[6], () => 
						{
                            // Entries ending in destroyDialog or PauseGame(false) hand control
                            // back to play; the following entry appears only on a later call from
                            // outside this list.
                            MainCameraAnimController.m_pIns.StartGameTruly();
							destroyDialog();
                            RoleRunLogic.m_pIns.PlayHeroSound("Appear2");
						}),
                    new Content(_tutorialCsvLst[7], () => 
						{
                            destroyDialog();
                            GameUIController.m_pIns.PauseGame(false);

                            TutorialAttack.m_pIns.HideTips();
						}), 
                    new Content(_tutorialCsvLst[8], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("MeiXian_","Prop");
                            CollectInfoManager.instance.GuideEvent("Guide_Caozuo");
						}),
                    new Content(_tutorialCsvLst[9], () => 
						{
							destroyDialog();
                            GameUIController.m_pIns.PauseGame(false);
						}),
                    new Content(_tutorialCsvLst[11], () => 
						{
							destroyDialog();
                            MainPanelLogic.m_pIns.ForceUseShield();
                            GameUIController.m_pIns.PauseGame(false);
						}),
                    new Content(_tutorialCsvLst[12], () => 
						{
							MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();

							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("BigHead_","Come again");
						}), 
                    new Content(_tutorialCsvLst[13], () => 
						{
							TutorialDialogLogic(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("Mum_","good");
						}), 
                    #endregion

                    #region 引导第二关
                    new Content(_tutorialCsvLst[14], () => 
						{
							destroyDialog();
                            FinishPanelLogic.m_pIns.ForceIntoUpgrade();
						}), 
                    new Content(_tutorialCsvLst[15], () => 
						{
							destroyDialog();
                            UpgradePanelLogic.m_pIns.ForceUpgradeRole(true);
						}),
                    new Content(_tutorialCsvLst[16], () => 
						{
							destroyDialog();
                            UpgradePanelLogic.m_pIns.ForceUpgradeRole(false);
						}),
                    new Content(_tutorialCsvLst[17], () => 
						{
							destroyDialog();
							Singleton<PowerupLogic>.Instance.ForcePowerup ();
							// Points the finger animation at a fixed local position;
							// ResetForceClick later moves it to x=2000.
							ForceClick(new Vector3(-170,968,0),"FingerAnim");
						}), 
                    new Content(_tutorialCsvLst[18], () => 
						{
							destroyDialog();
                            GameUIController.m_pIns.PauseGame(false);
						}), 
                    new Content(_tutorialCsvLst[19], () => 
						{
							BossLogicManager.m_pIns.CurBossLogic.CallBackCameraResetAnim();
							destroyDialog();
						}), 
                    #endregion

                    #region 引导第三关
                    new Content(_tutorialCsvLst[20], () => 
						{
							destroyDialog();
                            GameUIController.m_pIns.PauseGame(false);

                            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.DEATH_DIE);
						}), 
                    new Content(_tutorialCsvLst[21], () => 
						{
							destroyDialog();
                            GameUIController.m_pIns.PauseGame(false);

                            TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
						}),
                    new Content(_tutorialCsvLst[22], () => 
						{
                            CollectInfoManager.instance.GuideEvent("Guide_Finish");
                            // Calls TutorialDialogLogicNew directly, so these closing entries show
                            // even when TutorialManager.m_Enable is false.
                            TutorialDialogLogicNew(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName("Mum_", "First");
						}),
                    new Content(_tutorialCsvLst[23], () => 
						{
							TutorialDialogLogicNew(-1);
                            SoundPlayerController.m_pIns.PlaySoundByName ("Dad_","Come on");
						}), 
                    new Content(_tutorialCsvLst[24], () => 
						{
							destroyDialog();
                            InitPanelLogic.m_pIns.OpenTween();
                            SoundController.m_pIns.PlaySoundByName("AllTutorialFinish",false);
                            InitPanelLogic.m_pIns.ShowTutorHidQinZi(true);
                            // When whetherShowDailyLog returns true, DAILYLOG_PANEL is registered,
                            // filled and brought in over INIT_PANEL.
                            if (DayilyLoginLogic.m_pInstance.whetherShowDailyLog())
                            {
                                UILogic.m_pIns.RegistPanel(PANEL_NAME.DAILYLOG_PANEL, "DailyLogPanel");
                                DailyLogPanel.m_pIns.ShowDailyLog();
                                UILogic.m_pIns.BringIn(PANEL_NAME.DAILYLOG_PANEL);
                                UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
                                UILogic.m_pIns.HideItemProgress();
                            }
                            // Dropping the list makes the next ContentLst read reload the CSV and
                            // build fresh actions.
                            contentLst = null;
						}), 
                    #endregion
                };
            }
            return this.contentLst;
        }
    }

    /// <summary>
    /// Gives two prefab slots per RoleType value: the odd slot for Direction true and the even slot
    /// below it for false. RoleType 3 gives 5, or 4 when Direction is false; RoleType 0 would give
    /// -1 or -2, so RoleType must be 1 or more.
    /// </summary>
    private int computeIndex(Content _content)
    {
        int _index = (int)_content.RoleType * 2 - 1;
        if (_content.Direction == false)
            _index--;
        return _index;
    }

    /// <summary>
    /// Returns whether a dialog was shown. When TutorialManager is disabled nothing happens and
    /// DialogIndex stays put.
    /// </summary>
    public bool TutorialDialogLogic(int _index = -1)
    {
		if (TutorialManager.m_pIns.m_Enable) 
        {
            TutorialDialogLogicNew(_index);
			return true;
        }
		return false;
	}

    public void TutorialDialogLogicNew(int _index = -1)
	{
        // A given index can only move the tutorial forward; -1, or a value below DialogIndex,
        // keeps the current index.
        if (_index != -1 && _index >= DialogIndex)
			DialogIndex = _index;
		// Prefab and text both come from the entry at DialogIndex, read before RecordNode advances
		// it.
		GameObject _dialogPrefab = this.DialogPrefabLst [computeIndex (this.ContentLst [DialogIndex])];
		// Only one dialog exists at a time, so the previous one is destroyed first.
		destroyDialog ();
		DialogObj = Instantiate (_dialogPrefab) as GameObject;
		DialogObj.transform.parent = this.transform;
        DialogObj.transform.localPosition = new Vector3(-161, 312, 0);
		DialogObj.transform.localScale = Vector3.one;
        DialogObj.GetComponent<Animation>().Play();
		// The prefab needs children named Content, holding a UILabel, and Mask, holding an
		// NGUIButton.
		Transform _contentTrans = DialogObj.transform.FindChild ("Content");
		UIDialogShow.m_pIns.SetStr (this.ContentLst [DialogIndex].TalkStr, _contentTrans.GetComponent<UILabel> ());
		NGUIButton _maskButton = DialogObj.transform.FindChild ("Mask").GetComponent<NGUIButton>();
		// Each new instance gets its own handler, so the mask click on the current dialog reaches
		// Invoke_NextAction.
		_maskButton.onClick.Add (new EventDelegate (this, "Invoke_NextAction"));
		UIDialogShow.m_pIns.SetStr (this.ContentLst [DialogIndex].TalkStr, _contentTrans.GetComponent<UILabel> ());
		// Runs last, which is why Invoke_NextAction uses DialogIndex - 1 to reach the entry on
		// screen.
		RecordNode ();
	}

    void destroyDialog()
    {
        if (DialogObj != null)
            Destroy(DialogObj);
    }

    // 跳过教程
    public void SkipTutorial()
    {
        // Removes only the current dialog; DialogIndex and the saved checkpoint are left as they
        // are.
        if (DialogObj != null)
            Destroy(DialogObj);
    }
	
    public bool FinishKeyNode()
    {
        // True once entries 0 through 9 have been shown, since RecordNode moves DialogIndex one
        // past each shown entry.
        return DialogIndex >= TutorialKeyNode;
    }

    public void Init()
    {
        // With the tutorial state flag set, progress is reloaded. Otherwise the prefab list is
        // emptied and set to null, so TutorialDialogLogicNew must not run afterwards.
        if (GameRunningData.m_pIns.GameConfigInfo.TutorialState)
        {
            LoadTutorialInfo();       // 1. 读取存档点（无存档点存-1，有存档点则为记录的相关数值）
            return;
        }

        DialogPrefabLst.Clear();
        DialogPrefabLst = null;
    }

// -------------------------------------------------------

    public void Invoke_NextAction()
    {
        // A first click on a line still typing reveals it whole. The next click runs the action of
        // the entry on screen, which sits at DialogIndex - 1.
        if (UIDialogShow.m_pIns.ShowOver == true)
        {
            this.ContentLst[DialogIndex - 1].NextAction();
        }
        else
        {
            UIDialogShow.m_pIns.ShowTextAll();
        }
    }
	
    public void ForceClick(Vector3 _pos,string _animName)
	{
		// Activates the finger object, places it in local UI space and plays the named clip.
		ForceClickObj.SetActive (true);
		ForceClickObj.transform.localPosition = _pos;
		forceClickAnim.Play (_animName);
	}

    public void ResetForceClick()
    {
        // Moves the object aside and stops the animation; the object is left active.
        ForceClickObj.transform.localPosition = new Vector3(2000, 0, 0);
        forceClickAnim.Stop();
    }
}
