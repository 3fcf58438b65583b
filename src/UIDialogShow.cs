/*
 * Reveals dialog text in a UILabel, one character per IntervalTime seconds when ActiveOneByOne is
 * set, otherwise all at once. SetStr loads the text and label, Update advances it each frame and
 * ShowOver signals completion. Str is consumed as text appears while StrBak keeps the full text.
 */
using UnityEngine;

public class UIDialogShow : MonoBehaviour
{
    public static UIDialogShow m_pIns;

    public string Str;
    public string StrBak;
    public bool ShowOver = false;

    public UILabel ContentTxt;

    public bool ActiveOneByOne;             // 是否逐字打印

    //========================

    private float intervalTimer = 0;
    /// <summary>
    /// Seconds between characters; at 0.15 a 20-character line takes about three seconds.
    /// </summary>
    public float IntervalTime = 0.15f;

	void Awake () 
    {
        m_pIns = this;
	}

    void Start()
    {
        init();
    }

    void init() 
    {
        ContentTxt.SetText(string.Empty);
        this.Str = string.Empty;
        this.StrBak = string.Empty;
    }

    void Update()
    {
        if (Str == string.Empty)
            return;

        if (ActiveOneByOne == false)
            ShowTextAll();
        else
            showOneByOneLogic();
    }

    //简单控制对话的逐字显示
    void showOneByOneLogic()
    {
        if (ShowOver == false)
        {
            intervalTimer += Time.deltaTime;
            if (intervalTimer > IntervalTime)
            {
                intervalTimer = 0;
                showTextOneByOne();
            }
        }
    }

    public void SetStr(string _str, UILabel _label = null)
    {
        this.Str = _str;
        this.StrBak = _str;
        this.ContentTxt = _label;
        if (ContentTxt != null)
            ContentTxt.SetText(string.Empty);
        ShowOver = false;
    }

    //将Str字符串逐个显示出来
    void showTextOneByOne()
    {
        // Moves the first character from Str to the label; once Str is empty ShowOver stops
        // further ticks.
        if (this.Str.Length >= 1)
        {
            ContentTxt.AddText(Str.Substring(0, 1));
            this.Str = Str.Substring(1);
        }
        if (this.Str.Equals(string.Empty))
        {
            ShowOver = true;
        }
    }

    public void ShowTextAll()
    {
        // Uses StrBak because Str may already be partly consumed.
        ContentTxt.SetText(this.StrBak);
        ShowOver = true;
    }
}
