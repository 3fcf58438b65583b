/*
 * Switches the scene's global look between fixed presets, one public method per preset. Each
 * preset writes fog, the skybox material and its tint, the sun colour, the water object's
 * visibility, the CameraFocus quality preset and the view camera's field of view and pitch, then
 * records the preset in CurSceneType. The one instance is published through m_pIns in Awake and
 * survives scene loads, so the presets can be applied from any scene. The water root is created
 * only by the sea preset; the other presets hide it but keep it for reuse.
 */
using UnityEngine;
using System.Collections;

public enum SceneType{
	Normal,
	OutSpace,
	Hallowmas,
	Sea
}

public class ConditionController : MonoBehaviour {
	public static ConditionController m_pIns;

	public Material m_pSkyNormal;
	public Material m_pSkyProtal;
	public Material m_pSkySea;
	public Material m_pSkyHallowma;
	/// <summary>
	/// Set only by the preset methods below, so it names the last preset applied rather than what
	/// the renderer currently shows.
	/// </summary>
	public SceneType CurSceneType{get;private set;}
	/// <summary>
	/// Null until the first sea preset loads it; hideWaterRoot and SetSeaCondition both depend on
	/// that null check.
	/// </summary>
	[HideInInspector] public GameObject m_pWaterRoot;
	public GameObject[] SeaEffect;
	public Camera visCamera;
	public Light Sun;
	void Awake(){
		m_pIns = this;
		DontDestroyOnLoad(gameObject);
	}
	/// <summary>
	/// Applies the same Hallowmas look as SetHalloweenCondition, but levels the camera at pitch 0
	/// and also turns off every SeaEffect object. Channels are bytes divided by 255 to reach
	/// Unity's 0–1 range, for example 106/255 ≈ 0.416.
	/// </summary>
	public void ResetAllCondition(){
		CurSceneType = SceneType.Hallowmas;
		RenderSettings.fogColor = new Color(  106/255f,229/255f,240/255f);
		RenderSettings.fogStartDistance = 30f;
		RenderSettings.fogEndDistance = 47.5f;
		RenderSettings.ambientLight = Color.white;

		RenderSettings.skybox = m_pSkyHallowma;
		// The tint is written onto whichever material was just assigned, so the skybox must be set
		// before this call.
		RenderSettings.skybox.SetColor("_Tint",new Color(83/255f,132/255f,148/255f));
		
		SetSunColor(new Color(145/255f,244/255f,203/255f));
		hideWaterRoot();
		CameraFocus.m_pIns.ChangeNormalQua();
		visCamera.fieldOfView = 70;
		visCamera.transform.localEulerAngles = new Vector3(0,0,0);
		for(int i = 0; i < SeaEffect.Length; i ++){
			SeaEffect[i].SetActive(false);
		}
	}
	
	public void SetPortalCondition(  ){
		CurSceneType = SceneType.OutSpace;
		
		RenderSettings.fogColor = new Color(  0/255f, 0/255f,0/255f);
		RenderSettings.fogStartDistance = 10f;

		RenderSettings.skybox = m_pSkyProtal;
		SetSunColor(Color.white);
		hideWaterRoot();
		CameraFocus.m_pIns.ChangePortalQua();
		for(int i = 0; i < SeaEffect.Length; i ++){
			SeaEffect[i].SetActive(false);
		}
		visCamera.fieldOfView = 65;
		visCamera.transform.localEulerAngles = new Vector3(0,0,0);
	}
	
	/// <summary>
	/// Unlike ResetAllCondition, this tilts the camera down 25 degrees and leaves SeaEffect objects
	/// in their current state.
	/// </summary>
	public void SetHalloweenCondition( ){
		CurSceneType = SceneType.Hallowmas;

		RenderSettings.skybox = m_pSkyHallowma;
		RenderSettings.fogColor = new Color(  106/255f, 229/255f, 240/255f);
		RenderSettings.fogStartDistance  = 30f;
		RenderSettings.fogEndDistance = 47.5f;
		RenderSettings.skybox.SetColor("_Tint",new Color(83/255f,132/255f,148/255f));
		
		RenderSettings.ambientLight = Color.white;
		SetSunColor(new Color(145/255f,244/255f,203/255f));
		hideWaterRoot();
		CameraFocus.m_pIns.ChangeNormalQua();
		visCamera.fieldOfView = 70;
		visCamera.transform.localEulerAngles = new Vector3(25,0,0);
	}
	
	public void SetSeaCondition( ){
		CurSceneType = SceneType.Sea;

		RenderSettings.fogColor = new Color(  0/255f, 193/255f, 244/255f);
		RenderSettings.fogStartDistance  = 40f;
		RenderSettings.fogEndDistance = 60f;
		RenderSettings.skybox = m_pSkySea;
		RenderSettings.skybox.SetColor("_Tint",new Color(0.57f,0.57f,0.57f));
		RenderSettings.ambientLight = Color.white;
		SetSunColor(Color.white);
		// The prefab is loaded and placed at height 11.5, rotated 180 degrees about Z, only on the
		// first sea visit; later visits just reactivate it.
		if(m_pWaterRoot == null){
			m_pWaterRoot =	Instantiate(Resources.Load<GameObject>("Prefabs/WaterRoot" )); 
			m_pWaterRoot.transform.parent = null;
            m_pWaterRoot.transform.localPosition = new Vector3(0, 11.5f, 0);
            m_pWaterRoot.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-180));
            m_pWaterRoot.transform.localScale = Vector3.one;
		
		}
		m_pWaterRoot.SetActive(true);
		CameraFocus.m_pIns.ChangeSeaQua();
		for(int i = 0; i < SeaEffect.Length; i ++){
			SeaEffect[i].SetActive(true);
		}
		// Wider than any other preset; the others use 70 or 65.
		visCamera.fieldOfView = 101;
		visCamera.transform.localEulerAngles = new Vector3(6,0,0);
	}
	
	
	/// <summary>
	/// Sets fog start but not fog end, so the end distance stays at whatever the previous preset
	/// left.
	/// </summary>
	public void SetSnowCondition( ){
		CurSceneType = SceneType.Normal;
		RenderSettings.fogColor = new Color(  255/255f, 255/255f,255/255f);
		RenderSettings.fogStartDistance = 40f;

		RenderSettings.skybox = m_pSkyNormal;
		RenderSettings.skybox.SetColor("_Tint",new Color(0.57f,0.57f,0.57f));
		RenderSettings.ambientLight = Color.white;
		SetSunColor(Color.white);
		hideWaterRoot();
		CameraFocus.m_pIns.ChangeNormalQua();
		visCamera.fieldOfView = 70;
		visCamera.transform.localEulerAngles = new Vector3(25,0,0);
	}
	
	void SetSunColor(Color _color){
		Sun.color = _color;
	}

	/// <summary>
	/// Waits 10 seconds, then darkens ambient light by 0.01 per channel every 0.1 seconds for 32
	/// steps, a total drop of 0.32 per channel over about 3.2 seconds.
	/// </summary>
	IEnumerator AmbColorLerp()
	{
		yield return new WaitForSeconds(10 );
		float timer = 0;
		while(timer < 32){
			yield return new WaitForSeconds(0.1f);
				RenderSettings.ambientLight -= new Color(0.01f,0.01f,0.01f);
			timer +=1;
			
		}
		
	}
	
	/// <summary>
	/// Safe to call before any sea preset, since the water root may not exist yet.
	/// </summary>
	void hideWaterRoot(){
		if (m_pWaterRoot != null) {
			m_pWaterRoot.SetActive(false);
		}
	}
}
