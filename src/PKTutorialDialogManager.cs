using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the help dialogs that come outside the guided run (CSV/PKTutorialDialog, found by ID):
/// the text types out, a tap shows it all, the next tap closes it and goes on.
/// </summary>
public class PKTutorialDialogManager : MonoBehaviour
{
    public static PKTutorialDialogManager m_pIns;

    public List<GameObject> DialogPrefabLst;
    private IList<TutroailDialogContnet> dialogLst;
    private TutroailDialogContnet curDialog;
    private Action nextAction;
    private GameObject dialogObj;

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        dialogLst = CSVTools.LoadAndAnalyse<TutroailDialogContnet>("CSV/PKTutorialDialog");
    }

    /// <summary>
    /// Shows dialog _id. When it is closed, _nextAction runs, or without one the row's NextAction
    /// ("Object.Method") is sent.
    /// </summary>
    public void TutorialDialogLogic(int _id, Action _nextAction)
    {
        curDialog = null;
        foreach (TutroailDialogContnet _row in dialogLst)
            if (_row.ID == _id)
                curDialog = _row;
        nextAction = _nextAction;

        if (dialogObj != null)
            Destroy(dialogObj);
        dialogObj = Instantiate(DialogPrefabLst[curDialog.PrefabIndex]) as GameObject;
        dialogObj.transform.parent = this.transform;
        dialogObj.GetComponent<Animation>().Play();
        UIDialogShow.m_pIns.SetStr(curDialog.TalkStr, dialogObj.transform.FindChild("Content").GetComponent<UILabel>());
        dialogObj.transform.FindChild("Mask").GetComponent<NGUIButton>().onClick.Add(new EventDelegate(this, "Invoke_NextAction"));
    }

    public void Invoke_NextAction()
    {
        if (!UIDialogShow.m_pIns.ShowOver)
        {
            UIDialogShow.m_pIns.ShowTextAll();
            return;
        }
        Destroy(dialogObj);
        if (nextAction != null)
        {
            nextAction();
            return;
        }
        string[] _target = curDialog.NextAction.Split('.');
        GameObject.Find(_target[0]).SendMessage(_target[1]);
    }
}
