/*
 * Turns each game event into one log line. Every named method hands a fixed event name to onEvent,
 * and several also pass a one- or two-entry string map; onEvent writes them through Debug.Log.
 * GameLogin, EffectiveUser and onEvent are static and need no scene object. The other methods are
 * instance methods, reached through the instance field that Awake sets.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's analytics events. The analytics service itself is not rebuilt: each event is logged
/// by onEvent.
/// </summary>
public class CollectInfoManager : MonoBehaviour
{
    public static CollectInfoManager instance;

    /// <summary>
    /// Read from Unity's SystemInfo on every get; nothing is stored here.
    /// </summary>
    public static string deviceId
    {
        get { return SystemInfo.deviceUniqueIdentifier; }
    }

    void Awake()
    {
        instance = this;
    }

    public static void onEvent(string _name, IDictionary<string, string> _map = null)
    {
        // A null map logs the name alone; otherwise each pair follows as Key=Value, separated by
        // spaces, so FinishBuyItem("Hat") logs "Analytics: BuyItem Item=Hat".
        Debug.Log("Analytics: " + _name + (_map == null ? string.Empty : " " + string.Join(" ", _map.Select(p => p.Key + "=" + p.Value))));
    }

    public static void GameLogin()
    {
        onEvent("GameLogin");
    }

    public static void EffectiveUser()
    {
        onEvent("EffectiveUser");
    }

    public void ClickShareBtn()
    {
        onEvent("ClickShare");
    }

    public void FinishBuyItem(string _item)
    {
        onEvent("BuyItem", new Dictionary<string, string> { { "Item", _item } });
    }

    public void FinishUseItem(string _item)
    {
        onEvent("UseItem", new Dictionary<string, string> { { "Item", _item } });
    }

    public void UnlockRole(int _hero)
    {
        // The role number is sent as its decimal text, so 3 becomes "3".
        onEvent("UnlockRole", new Dictionary<string, string> { { "Role", _hero.ToString() } });
    }

    public void BuyNewClotheEvent(string _way, string _cloth)
    {
        onEvent("BuyNewClothe", new Dictionary<string, string> { { "Way", _way }, { "Cloth", _cloth } });
    }

    public void PKEvent(string _stage)
    {
        onEvent("PK", new Dictionary<string, string> { { "Stage", _stage } });
    }

    public void GuideEvent(string _step)
    {
        onEvent("Guide", new Dictionary<string, string> { { "Step", _step } });
    }

    public void PayCancel()
    {
        onEvent("PayCancel");
    }

    public void PayFailed(string _code)
    {
        onEvent("PayFailed", new Dictionary<string, string> { { "Code", _code } });
    }
}
