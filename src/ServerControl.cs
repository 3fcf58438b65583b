/*
 * Holds the channel settings returned by the control server and starts the activity fetch.
 * ServerInfo parses one JSON record into public fields. ServerControl keeps the app id, key,
 * endpoint and channel id. CallBackJava replaces the first three from a string separated by
 * semicolons, and OnApplicationPause picks the channel id from the current pay channel; both then
 * pass the values to ActivityLogic.FetchInfo. RequestServer is a coroutine that downloads a reply,
 * builds a ServerInfo, and raises static events on success or once its retries run out.
 */
using UnityEngine;
using System.Collections;
using Game.Plugin;

public class ServerInfo
{
	public string id;
	public string channelID;
	public string channelName;
    public string enableUpdate;
    public int versionCode;
	public string downloadURL;
    public string realName;
	public int enableAD;
    public int enable_IAP_TIP; 
    public int enable_true_youke;
    public string enableShare = "0";
    public string enableSecondIAPTip = "1";
	public string PayChannel = "0";
	
	/// <summary>
	/// The numeric keys go through int.Parse, which throws on text that is not an integer.
	/// enableSecondIAPTip is not read here and keeps its default.
	/// </summary>
	public ServerInfo (string jsonData)
	{
		Debug.Log ("-----jsonData  "+jsonData);
		LitJson.JsonData dat = LitJson.JsonMapper.ToObject (jsonData);
		if (dat != null)
		{
			id = dat ["IDG"].ToString ();
			channelID = dat ["CHANNEL_ID"].ToString ();
			channelName = dat ["CHANNEL_NAME"].ToString ();
			versionCode = int.Parse(dat ["VERSION_CODE"].ToString ());
			enableUpdate = dat ["ENABLE_UPDATE"].ToString ();
			downloadURL = dat ["URL_DOWNLOAD"].ToString ();
			enableAD = int.Parse (dat ["ENABLE_AD"].ToString ());
            realName = dat["SHIMING"].ToString();
            enableShare = dat["ENABLE_SHARE"].ToString();
            enable_IAP_TIP = int.Parse(dat["ENABLE_SECOND_IAP"].ToString());
            PayChannel = dat["PAY_CHANNEL"].ToString();
            enable_true_youke = int.Parse(dat["YOUKE"].ToString());
		}
	}
	/// <summary>
	/// Tab-separated id, channel id, channel name and pay channel.
	/// </summary>
	public override string ToString ()
	{
		return id+ "\t" + channelID+ "\t" + channelName+ "\t" + PayChannel;
	}
}

public partial class ServerControl : MonoBehaviour 
{
	public static ServerControl m_pIns = null;

	private bool active360SDK;

    public ServerInfo m_ServerInfo = null;

    public static event EventResultWithServerInfo OnGetServerControlInfoSuccess;
    public static event EventResultNoParam OnGetServerControlInfoFailed;
	public static event EventResult OnConnectionFailed;
	public static event EventResult OnConnectionSuccess;
    public static event System.Action<bool> On360SDKSwitchChangeEvent;

    private string idg = "YOUR_APP_ID";
	private string secretKey = "YOUR_SECRET_KEY";

	private string url = "http://server.example/1.6/manager_channel_name.php";

	/// <summary>
	/// Seconds RequestServer waits for one attempt before giving up; yieldWait is the polling
	/// interval.
	/// </summary>
	private float waitTime = 20f;

	private float yieldWait = 0.5f;

	/// <summary>
	/// Retries left for RequestServer, shared by every call on this instance.
	/// </summary>
	private int requestTimes = 2;

	private string dataString = string.Empty;

	private string channelID = "unknown";
	private string channelAppleId = "APPLE";

	public string GetIDG ()
	{
		return idg;
	}
	public string GetHashKey ()
	{
		return secretKey;
	}
	
	void Awake ()
	{
		ServerControl.m_pIns = this;
	}

	/// <summary>
	/// The channel id comes from the three-net pay info or from the fixed Apple id. Any other pay
	/// channel keeps the previous value, which starts as unknown.
	/// </summary>
	void OnApplicationPause ()
	{
		// 获取付费通道信息
		if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_THREENET)
		{
			PayThreeNet _payInfo = (PayThreeNet)ALBERIXManager.sharedInstance.payInfo;
			channelID = _payInfo.GetChannelID ();
		} else if (ALBERIXManager.sharedInstance.payChannel == PAY_CHANNEL.PC_APPLE)
        {
            channelID = channelAppleId;
        }
		fetchInfo ();
	}
	private void CallBackJava (string _result)
	{
		Debug.LogError ("result received");
		// Fields in order: app id, key, endpoint, database environment, and an optional fifth
		// switch flag.
		string[] _arr = _result.Split (';');
		ALBERIXManager.sharedInstance.dbEnv = _arr [3].Convert2EnumType<DB_ENV> ();

		this.CallBack2Java (_arr [0], _arr [1], _arr [2]);

		if (_arr.Length >= 5) {
			this.Init360SDK (_arr [4]);
		}
		
		// Stored after CallBack2Java and the switch have run, then used at once by fetchInfo.
		idg = _arr [0];
		secretKey = _arr [1];
		url = _arr [2];
		
		fetchInfo ();
	}
	
	void fetchInfo ()
	{
		ActivityLogic.m_pIns.FetchInfo (idg, secretKey, channelID, ActivityControl.m_pIns.RequestServer, ActivityView.m_pIns);
	}

	public bool Active360SDK {
		get { return this.active360SDK; }
		// Every assignment raises On360SDKSwitchChangeEvent, even when the value is unchanged.
		private  set {
			this.active360SDK = value;

			if (On360SDKSwitchChangeEvent != null) {
				On360SDKSwitchChangeEvent(value);
			}
		}
	}
	
	void Init360SDK (string _active360SDK)
	{
		Debug.LogError ("---------Init360SDK!!!!!!!!!!!!!!!!");
		// Only the text true, in any letter case, turns the switch on.
		this.Active360SDK = _active360SDK.ToLower ().Equals ("true");
	}


	#region  检测网络
	/// <summary>
	/// Raises OnConnectionFailed when offline and OnConnectionSuccess with the link type otherwise;
	/// returns false only when the network is unreachable.
	/// </summary>
	public bool checkNetwork ()
	{
		bool isSuccess = true;
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			if (ServerControl.OnConnectionFailed != null)
			{
				ServerControl.OnConnectionFailed (new string[]{"100", "Network is not reachable"});
			}
			isSuccess = false;
		} else
		{
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
			{
                if (ServerControl.OnConnectionSuccess != null)
                {
					ServerControl.OnConnectionSuccess (new string[]{"0", "Carrier used"});
				}
			}
			if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
			{
				if (ServerControl.OnConnectionSuccess != null)
				{
					ServerControl.OnConnectionSuccess (new string[]{"0", "Wifi used"});
				}
			}
		}
		return isSuccess;
	}    
	#endregion

	public IEnumerator RequestServer (string _url)
	{
		Debug.Log ("RequestServer:" + _url);
		// Reports reachability through the connection events before the request is sent.
		this.checkNetwork ();
		WWW wwwPost = new WWW (_url);
		float stop = Time.time + waitTime;
		
		// Polls every yieldWait seconds until the download finishes or waitTime, 20 seconds, has
		// passed.
		while (!wwwPost.isDone && stop > Time.time)
		{
			yield return new WaitForSeconds (yieldWait);
		}
		if (!wwwPost.isDone)
		{
			wwwPost.Dispose();
			dataString = string.Empty;
		} else if (wwwPost.error != null)
		{
			dataString = string.Empty;
		} else if (wwwPost.text.StartsWith ("Info|"))
		{
			string[] _stringArr = wwwPost.text.Split ('|');
			// Accepts only replies of the form Info|x|payload whose third field is longer than
			// three characters. That field is parsed as ServerInfo JSON and kept in m_ServerInfo.
			if (_stringArr.Length >= 3 && _stringArr [2].Length > 3)
			{
                dataString = _stringArr [2];

                ServerInfo _serverInfo = new ServerInfo(dataString);
                this.m_ServerInfo = _serverInfo;
  
				if (ServerControl.OnGetServerControlInfoSuccess != null) {
					ServerControl.OnGetServerControlInfoSuccess(_serverInfo);
				}
                _serverInfo = null;	
			} else {
				dataString = string.Empty;
			}
		} else {
			dataString = string.Empty;
		}
		
		if (dataString == string.Empty)
		{
			// Each failed attempt restarts the coroutine while retries remain. Starting from
			// requestTimes 2, there are up to three attempts before OnGetServerControlInfoFailed
			// is raised.
			if (requestTimes > 0)
			{
				--requestTimes;
				StartCoroutine (RequestServer (_url));
			} else {
				if (ServerControl.OnGetServerControlInfoFailed != null)
				{
					ServerControl.OnGetServerControlInfoFailed();
				}
			}
		}
	}	
}
