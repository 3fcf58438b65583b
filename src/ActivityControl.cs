using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Fetches the activity info for ActivityLogic from the activity server.
/// </summary>
public class ActivityControl : MonoBehaviour
{
    public static ActivityControl m_pIns;

    private float waitTime = 20f;

    private float yieldWait = 0.5f;

    void Awake()
    {
        m_pIns = this;
    }

    /// <summary>
    /// Hands the whole answer ("Info|json") to _onSuccess, or the error to _onFail when the server
    /// fails, answers otherwise or not within the wait.
    /// </summary>
    public void RequestServer(string _url, Action<string> _onSuccess, Action<string> _onFail)
    {
        StartCoroutine(request(_url, _onSuccess, _onFail));
    }

    IEnumerator request(string _url, Action<string> _onSuccess, Action<string> _onFail)
    {
        WWW wwwPost = new WWW(_url);
        float stop = Time.time + waitTime;
        while (!wwwPost.isDone && stop > Time.time)
        {
            yield return new WaitForSeconds(yieldWait);
        }
        if (!wwwPost.isDone)
        {
            _onFail("timeout");
        }
        else if (wwwPost.error != null || !wwwPost.text.StartsWith("Info|"))
        {
            _onFail(wwwPost.error ?? wwwPost.text);
        }
        else
        {
            _onSuccess(wwwPost.text);
        }
    }
}
