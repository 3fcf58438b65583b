/*
 * Shows a floating health-change label at a world transform's on-screen position, then fades it
 * and clears it. Awake takes both labels from MainPanelLogic.m_pIns, so that instance must already
 * exist. SetWorldTrans must be called before ShowAdd or ShowReduce. Both labels share one
 * timeCounter, so showing either label restarts the other's countdown, and while both are visible
 * Update advances the counter twice per frame.
 */
using UnityEngine;

public class HPTipManager : MonoBehaviour
{
	public static HPTipManager m_pIns = null;

	private Transform WorldTrans = null;
	
	private UILabel HPTipAddTxt = null;
	private UILabel HPTipReduceTxt = null;
	
	private static readonly float timeDisappear = 2.0f;
	private float timeCounter = 0.0f;

	void Awake() {
		HPTipManager.m_pIns = this;

		HPTipAddTxt = MainPanelLogic.m_pIns.HPTipAddTxt;
		HPTipReduceTxt = MainPanelLogic.m_pIns.HPTipReduceTxt;
	}

	// Use this for initialization
	void Start () {
		Reset();
	}
	
	//初始化
	public void Reset() {
		HPTipAddTxt.SetText(string.Empty);
		HPTipReduceTxt.SetText(string.Empty);
	}
	
	//设置世界位置
	public void SetWorldTrans(Transform _trans) {
		WorldTrans = _trans;
	}
	
	//显示增加
	public void ShowAdd(string _txt) {
		//气泡位置设置
		Vector3 src_ = Camera.main.WorldToScreenPoint( WorldTrans.position );
		// Screen depth is dropped so the UI camera maps only the screen x and y.
		src_.z = 0.0f;
		Vector3 newPos_ = UICamera.currentCamera.ScreenToWorldPoint(src_);
		
		HPTipAddTxt.transform.position = newPos_;
		
		HPTipAddTxt.SetText(_txt);
		
		timeCounter = 0.0f;
		
		// Resetting alpha to 1 lets a new tip start fully opaque even if an earlier one was still
		// fading.
		setAddAlpha(1.0f);
	}

	//显示减少
	public void ShowReduce(string _txt) {
		//气泡位置设置
		Vector3 src_ = Camera.main.WorldToScreenPoint( WorldTrans.position );
		src_.z = 0.0f;
		Vector3 newPos_ = UICamera.currentCamera.ScreenToWorldPoint(src_);
		
		HPTipReduceTxt.transform.position = newPos_;

		HPTipReduceTxt.SetText(_txt);
		
		timeCounter = 0.0f;
		
		setReduceAlpha(1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
		// An empty text means no tip is showing, so only a visible label counts down and fades.
		if(!HPTipAddTxt.text.Equals(string.Empty)) {
			if( timeCounter >= HPTipManager.timeDisappear) {
				timeCounter = 0.0f;
				HPTipAddTxt.SetText(string.Empty);
				
				setAddAlpha(1.0f);
			}
			else {
				timeCounter += Time.deltaTime;
				if(HPTipAddTxt.color.a > 0) {
					// Alpha falls by the frame time, so it reaches zero after about 1 second,
					// while the text is cleared only at 2 seconds.
					setAddAlpha(HPTipAddTxt.color.a - Time.deltaTime);
				}
			}
		}
		
		if(!HPTipReduceTxt.text.Equals(string.Empty)) {
			if( timeCounter >= HPTipManager.timeDisappear) {
				timeCounter = 0.0f;
				HPTipReduceTxt.SetText(string.Empty);
				
				setReduceAlpha(1.0f);
			}
			else {
				timeCounter += Time.deltaTime;
				if(HPTipReduceTxt.color.a > 0) {
					setReduceAlpha(HPTipReduceTxt.color.a - Time.deltaTime);
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the label's colour and replaces only its alpha.
	/// </summary>
	private void setAddAlpha(float _alpha) {
		HPTipAddTxt.color = new Color(HPTipAddTxt.color.r, HPTipAddTxt.color.g, HPTipAddTxt.color.b, _alpha);
	}

	private void setReduceAlpha(float _alpha) {
		HPTipReduceTxt.color = new Color(HPTipReduceTxt.color.r, HPTipReduceTxt.color.g, HPTipReduceTxt.color.b, _alpha);
	}
}
