/*
 * Fetches the server's date once at start and again each time the app resumes from pause, and
 * publishes it through static events. The object survives scene loads and exposes the last reply
 * through DateString.
 */
using Game.Plugin;
using System;
using System.Collections;
using UnityEngine;

public class ServerTime : MonoBehaviour 
{
	public static ServerTime m_pIns;

	private float waitTime = 20f;

	private static readonly string url = "http://plugin.example/servertime.php";

	private float yieldWait = 0.5f;

	private string dateString = string.Empty;

	public static event EventResult OnGetServerTimeSuccess;
	public static event EventResult OnGetServerTimeFailed;

    /// <summary>
    /// Retries left, shared by the startup and resume requests on this instance.
    /// </summary>
    private int requestTimes = 2;
    
    public string DateString {
		get {
			return dateString;
		}
	}
	
	void Awake ()
	{
		ServerTime.m_pIns = this;
		DontDestroyOnLoad (this);
	}

	void Start ()
	{
		StartCoroutine (RequestServerTime ());
	}

	private void OnApplicationPause (bool _pause)
	{
		if (!_pause)
        {
			StartCoroutine (RequestServerTime ());
		}
	}
	
	/// <summary>
	/// Replies must start with DATE:. The prefix is removed, and the rest is stored and passed to
	/// OnGetServerTimeSuccess. A timeout after 20 seconds, an error or any other reply retries
	/// while requestTimes lasts, then raises OnGetServerTimeFailed with an empty string.
	/// </summary>
	public IEnumerator RequestServerTime ()
	{
		WWW wwwPost = new WWW (url);
		float stop = Time.time + waitTime;
		
		while (!wwwPost.isDone && stop > Time.time)
		{
			yield return new WaitForSeconds (yieldWait);
		}
		if (!wwwPost.isDone)
		{
			wwwPost.Dispose();
			dateString = string.Empty;
		} else if (wwwPost.error != null)
		{
			dateString = string.Empty;
		} else if (wwwPost.text.StartsWith ("DATE:"))
		{
			dateString = wwwPost.text.Replace ("DATE:", string.Empty);
			if (ServerTime.OnGetServerTimeSuccess != null)
			{
				ServerTime.OnGetServerTimeSuccess (new string[]{ dateString });
			}
		} else {
			dateString = string.Empty;
		}
		
		if (dateString == string.Empty)
		{
			if (requestTimes > 0)
			{
				--requestTimes;
				StartCoroutine (RequestServerTime ());
			} else {
				if (ServerTime.OnGetServerTimeFailed != null)
				{
					ServerTime.OnGetServerTimeFailed (new string[]{ dateString });
				}
			}
		}
	}
}
