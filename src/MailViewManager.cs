using UnityEngine;

/// <summary>
/// The mail box view: the number of mails, or the empty mark.
/// </summary>
public class MailViewManager : MonoBehaviour
{
    public static MailViewManager m_pIns;
    public UILabel MailNumTxt;
    public GameObject EmptyObj;

    void Awake()
    {
        m_pIns = this;
    }

    public void RefreshShow()
    {
        int count = Singleton<MailManager>.Instance.MailLst.Count;
        MailNumTxt.SetText(count);
        EmptyObj.SetActive(count == 0);
    }
}
