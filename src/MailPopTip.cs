/*
 * Holds two confirmation popups for mail, one for "received all awards" and one for "delete all
 * read". Both are registered with PopPackageLogic in Awake, so that singleton must exist before
 * this component wakes. The setters and handlers only toggle them.
 */
using UnityEngine;

public class MailPopTip : MonoBehaviour {

    [SerializeField]
    private GameObject receiveAllAwardPop;
    [SerializeField]
    private GameObject deleteAllReadPop;


    void Awake()
    {
        PopPackageLogic.m_pIns.RegistTip(receiveAllAwardPop);
        PopPackageLogic.m_pIns.RegistTip(deleteAllReadPop);
    }

    /// <summary>
    /// Refreshes the mail view before hiding the popup, so the list shows the result of any
    /// deletion.
    /// </summary>
    public void Invoke_CancleDeleteAllCheckedMail()
    {
        MailViewManager.m_pIns.RefreshShow();
        SoundController.m_pIns.PlaySoundByName("Button", false);        
        deleteAllReadPop.SetActive(false);
    }

    public void Invoke_ConfirmDeleteAllCheckedMail()
    {
        // The cancel handler is passed as both callbacks, so whichever one MailManager invokes,
        // the view is refreshed and the popup hidden.
        Singleton<MailManager>.Instance.DeleteAllCheckedMail(Invoke_CancleDeleteAllCheckedMail, Invoke_CancleDeleteAllCheckedMail);
    }

    public void Invoke_CloseAcceptAllSuccessPop()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        receiveAllAwardPop.SetActive(false);
    }

    public void SetReceiveTipShow(bool _state)
    {
        receiveAllAwardPop.SetActive(_state);
    }
    public void SetDeleteTipShow(bool _state)
    {
        deleteAllReadPop.SetActive(_state);
    }
}
