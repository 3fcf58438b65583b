/*
 * Plays a splash sequence and then loads the "game" scene asynchronously. Update shows each
 * texture in m_Logos for m_ADShowTime seconds, cuts the last one to 0.01 s, and starts the load
 * once all have passed. OnGUI draws the current logo over the whole screen. When m_ShowLoadingBar
 * is set and the load has begun, it also draws a progress bar, a loading label and a tip chosen at
 * random in Start. Every size is multiplied by FitRate, computed once from the screen and a
 * reference resolution.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoGUI : MonoBehaviour 
{
    public Texture[] m_Logos;        // logo    
    private int currentLogoIndex;
    private Texture currentTexture;
    public Texture BlackTexure;     // 幕布纹理    
    public Texture WhiteTexure;     // 幕布纹理    
    private float currentTime;      // 当前时间   
    public bool m_ShowLoadingBar = false;
    public float m_ADShowTime = 2f;
    private float moveWidth;

    [SerializeField]
    private List<Texture> tipLst;
    private Texture curTexture;
    public Texture LoadingTex;
    public Texture BackGround0Tex;
    public Texture BackGround1Tex;
    public Texture SliderTex;

	void Start () 
    {
        if (m_Logos.Length > 0)
        {
            currentTexture = m_Logos[0];
        }
        // Integer Random.Range excludes its upper bound, so any tip in the list can be picked; an
        // empty tipLst makes this index access throw.
        curTexture = tipLst[Random.Range(0, tipLst.Count)];

        // For example, a 1280 wide screen and a 500 wide tip give 2.56 before dividing by the fit.
        float max = (float)Screen.width / curTexture.width / getWidthFit();
        // This can only lower scaleRate: a cap of 1.2 cuts 1.5 to 1.2, while a cap of 2 leaves
        // 1.5.
        if (scaleRate > max)
        {
            scaleRate = max;
        }
	}
	
	void Update () 
    {
        // The frame timers keep advancing after the logos run out, because they run before the
        // early return.
        drawBigHeadAnim();
        drawChickenAnim();
        if (currentLogoIndex >= m_Logos.Length)
        {
            return;
        }
        // On the last logo the show time drops to 0.01 s. With three logos at 2 s, logos 0 and 1
        // stay 2 s each and logo 2 flips away almost at once. m_ADShowTime keeps that value
        // afterwards.
        if (currentLogoIndex + 1 == m_Logos.Length)
        {
            m_ADShowTime = 0.01f;
        }

        currentTime += Time.deltaTime;
        if (currentTime >= m_ADShowTime)
        {
            currentTime = 0.0f;
            currentLogoIndex++;
            // This is reached only once: after it the index is past the end and Update returns
            // early, so the scene load starts once.
            if (currentLogoIndex >= m_Logos.Length)
            {
                StartCoroutine(loadGameScene());
            }
            else
            {
                currentTexture = m_Logos[currentLogoIndex];
            }
        }
	}

    void OnGUI()
    {
        // ScaleAndCrop fills the screen while keeping the aspect ratio and crops the overflow.
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), currentTexture, ScaleMode.ScaleAndCrop, false);

        if (m_ShowLoadingBar)
        {
            refreshProgressUI();
        }
    }

    public AsyncOperation AsynInfo { get; private set; }

    private IEnumerator loadGameScene()
    {
        AsynInfo = Application.LoadLevelAsync("game");
        yield return AsynInfo;
    }

    public float verticalOffset = 60;
    public float verticalOffset2 = 30;

    public float DeltaTipsH;
    public float DeltaH = 1.32f;


    private void refreshProgressUI()
    {
        if (AsynInfo == null)
        {
            return;
        }

        if (m_ShowLoadingBar)
        {
            float width1 = BackGround1Tex.width * getWidthFit();
            float width2 = SliderTex.width * getWidthFit();
            float deltaY = (BackGround0Tex.height - BackGround1Tex.height) * getHeightFit() / 2.0f + DeltaH;
            GUI.DrawTexture(new Rect((Screen.width - width2) / 2, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight() + deltaY,
               width2, SliderTex.height * getHeightFit()), SliderTex);
            // The cover starts progress × slider width to the right and shrinks by the same
            // amount, revealing the slider. At progress 0.5 with a 400-wide slider, it moves 200
            // and loses 200 of its width. BackGround0 is drawn afterwards as the frame on top.
            GUI.DrawTexture(new Rect((Screen.width - width1) / 2 + AsynInfo.progress * width2, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight() + deltaY,
                width1 - AsynInfo.progress * width2, BackGround1Tex.height * getHeightFit()), BackGround1Tex, ScaleMode.StretchToFill);

            GUI.DrawTexture(new Rect((Screen.width - BackGround0Tex.width * getWidthFit()) / 2, Screen.height - GetLoadingTexHeight() - GetloadInfoHeight(), BackGround0Tex.width * getWidthFit(), BackGround0Tex.height * getHeightFit()), BackGround0Tex);
        }       

        GUI.DrawTexture(new Rect((Screen.width - LoadingTex.width * getWidthFit() * scaleRate4Tex) / 2, Screen.height - GetloadInfoHeight(), LoadingTex.width * getWidthFit() * scaleRate4Tex, LoadingTex.height * getHeightFit() * scaleRate4Tex), LoadingTex);
        // The tip sits above the bar and the loading label, stacked up from the bottom edge using
        // the height helpers.
        GUI.DrawTexture(new Rect((Screen.width - curTexture.width * getWidthFit()) / 2, Screen.height - GetTipsTexHeight() - GetloadInfoHeight() - GetLoadingTexHeight() + DeltaTipsH,
           curTexture.width * getWidthFit(), curTexture.height * getHeightFit()), curTexture);
    }

    private float GetloadInfoHeight()
    {
        // Half the scaled height plus a scaled offset; these values stack the bottom elements.
        // Both fit getters return FitRate, so the width fit here equals the height fit.
        return LoadingTex.height * getWidthFit() * scaleRate4Tex / 2 + verticalOffset * getWidthFit();
    }

    private float GetTipsTexHeight()
    {
        return curTexture.height * getWidthFit() * scaleRate / 2 + verticalOffset2 * getWidthFit();
    }

    private float GetLoadingTexHeight()
    {
        return BackGround0Tex.height * getWidthFit() * scaleRate / 2 + verticalOffset2 * getWidthFit();
    }

    [SerializeField]
    private float scaleRate = 1.5f;
    [SerializeField]
    private float scaleRate4Tex = 1.5f;

    public float Height = 130;
    private bool isFit = false;
    private float fitRate;
    /// <summary>
    /// The geometric mean of the height and width ratios to UIBackgroundFit's reference size,
    /// computed on first read and then cached. A screen twice the reference in each direction gives
    /// sqrt(2 × 2) = 2.
    /// </summary>
    public float FitRate
    {
        get
        {
            if (!isFit)
            {
                isFit = true;
                fitRate = Mathf.Sqrt((float)Screen.height / UIBackgroundFit.ManualHeight * Screen.width / UIBackgroundFit.ManualWidth);
            }
            return fitRate;
        }
    }
    private float getHeightFit()
    {
        return FitRate;
    }
    private float getWidthFit()
    {
        return FitRate;
    }
    public Texture[] BigHeadTexArr;
    private int bigTexIndex = 0;
    private float bigTimer = 0;
    public float BigAnimTime = 0.1f;

    public Texture[] ChickenTexArr;
    private int chickenTexIndex = 0;
    private float chickenTimer = 0;
    public float ChickenAnimTime = 0.1f;

    /// <summary>
    /// Advances the frame index every BigAnimTime seconds and wraps it to 0. The timer resets to
    /// zero, dropping any overshoot; drawChickenAnim does the same for the chicken frames.
    /// </summary>
    private void drawBigHeadAnim()
    {
        if (bigTimer > BigAnimTime)
        {
            bigTimer = 0;
            bigTexIndex++;
            if (bigTexIndex >= BigHeadTexArr.Length)
            {
                bigTexIndex = 0;
            }
        }
        else
        {
            bigTimer += Time.deltaTime;
        }
    }

    private void drawChickenAnim()
    {
        if (chickenTimer > ChickenAnimTime)
        {
            chickenTimer = 0;
            chickenTexIndex++;
            if (chickenTexIndex >= ChickenTexArr.Length)
            {
                chickenTexIndex = 0;
            }
        }
        else
        {
            chickenTimer += Time.deltaTime;
        }
    }
}
