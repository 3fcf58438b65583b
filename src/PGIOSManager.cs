/*
 * Receives string messages from the native iOS side and passes each one on to a single registered
 * MonoBehaviour method through SendMessage. Ins creates a GameObject carrying this component on
 * first use if none exists yet.
 */
using UnityEngine;
/// <summary>
/// 用于ios回调unity用
/// </summary>
public class PGIOSManager : MonoBehaviour {
    private static PGIOSManager iosManager = null;
    public static PGIOSManager Ins
    {
        get
        {
            //如果示例不存在，则创建一个新的Ins示例物体，将 “PGIOSManager”挂/插 在上面
            if (iosManager == null)
            {
				var gobj = new GameObject ("PGIOSManager");
				iosManager = gobj.AddComponent<PGIOSManager> ();
            }
			return iosManager;
        }
    }
    /// <summary>
    /// Only one target and method are held; a later RegistCallback replaces the earlier one.
    /// </summary>
    private MonoBehaviour callback_target;
    private string callback_method = string.Empty;
    /// <summary>
    /// 游戏对象创建就会执行的方法
    /// </summary>
    void Start () {
		MyDebug.m_bStartTest = true;
    }
    /// <summary>
    /// 每一帧都会执行的方法
    /// </summary>
    void Update () {
    }

    /// <summary>
    /// 注册 unity 让 ios 回调的方法
    /// </summary>
    public void RegistCallback(MonoBehaviour _target, string _method)
    {
        this.callback_target = _target;
        this.callback_method = _method;
    }
    /// <summary>
    /// 给 ios 回调的方法
    /// </summary>
    public void OnXcodeWeb2Unity(string _msg)
    {
        Debug.Log(this.name + " OnXcodeWeb2Unity():");
        // An empty method name counts as unregistered, and the message is then only logged and
        // dropped.
        if (this.callback_target != null && this.callback_method != string.Empty)
        {
            this.callback_target.SendMessage(this.callback_method, _msg);
        }
        else
        {
            Debug.Log(this.name + " callback_target or callback_method is null.");
        }
    }
}
