/*
 * Places, scales and toggles one health bar shared by NPCs by moving the parent of a sprite
 * borrowed from the main panel. A flag limits activation calls to real changes of state.
 */
using UnityEngine;

public class NPCViewLogic : MonoBehaviour {
	public static NPCViewLogic m_pIns;
	private static float HPMaxScale = 1f;
	private static float HPMinScale = 0.2f;

	void Awake() {
		m_pIns = this;
	}

	private UISprite hpSprite;
	public UISprite HPSprite {
		get {
			// Fetched on first use and then cached, so the main panel instance must exist by that
			// time.
			if (null == hpSprite)
			{
				hpSprite = MainPanelLogic.m_pIns.HPSprite;
			}
			return hpSprite;
		}
	}
		
	public void SetHPPos(Vector3 _pos) {
		// Projects through the main camera into screen space, then back through the UI camera, so
		// the bar sits over the NPC.
		Vector3 topos = Camera.main.WorldToScreenPoint(_pos);
		topos.z = 0;
		var worldPoint = UICamera.currentCamera.ScreenToWorldPoint(topos);
		HPSprite.transform.parent.position = worldPoint;
	}

	private bool showHP = true;
	public void ShowHP(float _value) {
		if (_value != 0f) {
			HPSprite.SetValue(_value);
		} else {
			HideHP();
		}
	}
	public void UpdateNPCHP(float _value, Vector3 _pos) {
		if(_value <0f)
		{
			HideHP();
		}
		else
		{
			// Larger values shrink the bar: 20 gives 0.5, 100 gives 0.1 raised to 0.2, and 5 gives
			// 2 cut to 1. Zero yields infinity, which is cut to 1.
			float scale = 10f/_value;
			if(scale>= HPMaxScale)
			{
				scale = HPMaxScale;
			}
			else if(scale <= HPMinScale)
			{
				scale = HPMinScale;
			}
		
			HPSprite.transform.parent.localScale = new Vector3(scale, scale, scale);
	
			SetHPPos(_pos);
		}
	}
	public void HideHP() {
		if (showHP)
		{
			HPSprite.transform.parent.gameObject.SetActive(false);
			showHP = false;
		}
	}
	public void ShowHPObj() {
		if (!showHP)
		{
			HPSprite.transform.parent.gameObject.SetActive(true);
			showHP = true;
		}
	}
}
