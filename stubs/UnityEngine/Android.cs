// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject) and for the phone behind
// it: the game's activity (com.unity3d.player.UnityPlayer.currentActivity) with its pay, ad, login and
// share SDKs. Each call is logged and answered; the phone's answers that come later are sent back on
// a later frame by name, as Android's UnityPlayer.UnitySendMessage(object, method, text) does.
// Billing answers unpaid (cancelled); only a test's own AndroidDevice.PayNextPurchase() makes the
// next purchase paid. Reward videos answer watched. Login answers a guest.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// Every call made and every message the phone sent back, for the host and the tests to read.
        public static List<string> Calls => AndroidDevice.Calls;
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        T Answer<T>(string method, object[] args)
        {
            AndroidDevice.Log(className + "." + method + "(" + string.Join(", ", args) + ")");
            var v = AndroidDevice.Answer(className, method, args);
            return v is T t ? t : default;
        }

        public void Call(string method, params object[] args) => Answer<object>(method, args);
        public T Call<T>(string method, params object[] args) => Answer<T>(method, args);
        public void CallStatic(string method, params object[] args) => Answer<object>(method, args);
        public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
        public T GetStatic<T>(string field)
        {
            if (typeof(T) != typeof(AndroidJavaObject)) return Answer<T>(field, new object[0]);
            AndroidDevice.Log(className + "." + field);
            if (className == AndroidDevice.UnityPlayer && field == "currentActivity") AndroidDevice.ActivityStarted();
            return (T)(object)new AndroidJavaObject(className + "." + field);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    /// The phone: what the game's activity answers, and the messages it sends back later.
    public static class AndroidDevice
    {
        public const string UnityPlayer = "com.unity3d.player.UnityPlayer";
        public const string Activity = UnityPlayer + ".currentActivity";

        /// The pay SDK's answer to one purchase: "STATUS;CODE;ITEM[;ORDER]". ALBERIXManager's
        /// SMSPurchaseResult reads ITEM (field 2) as the item's index, takes "SUCCESS..." as paid, and
        /// otherwise CODE "-1" as cancelled (any other code as failed).
        public const string Cancelled = "CANCEL;-1;{0}";
        public const string Paid = "SUCCESS;0;{0};{1}";
        /// A reward video watched to the end (SMSInVideoAdvResult takes "SUCCESS..." as watched).
        public const string VideoWatched = "SUCCESS";
        /// ServerControl's CallBackJava: "idg;secretKey;url;dbEnv" (no 5th field: no 360 SDK here).
        public const string ServerSettings = "YOUR_APP_ID;YOUR_SECRET_KEY;http://server.example/1.6/manager_channel_name.php;RELEASE";
        /// A login's answer: "STATUS;PLATFORM;USER_ID;USER_NAME"; platform 7 is a guest
        /// (OptionPanelLogic: QQ = 1, WX = 2, GUEST = 7).
        public const string GuestLogin = "SUCCESS;7;guest;游客";
        public const int Guest = 7, NotLoggedIn = 0;

        public static readonly List<string> Calls = new List<string>();
        static bool payNext;
        static bool loggedIn = true;
        static int orders;
        static string payObject = "ALBERIXManager", payMethod = "SMSPurchaseResult";

        /// For tests only: the next purchase answers paid. Every other purchase answers cancelled.
        public static void PayNextPurchase() => payNext = true;

        /// A new phone: no calls logged, nothing to be paid, a guest logged in.
        public static void Reset()
        {
            Calls.Clear();
            payNext = false; loggedIn = true; orders = 0;
            payObject = "ALBERIXManager"; payMethod = "SMSPurchaseResult";
        }

        internal static void Log(string call)
        {
            Calls.Add(call);
            Debug.Log("Android: " + call);
        }

        /// The activity has started: it hands ServerControl the server settings, as it does at launch.
        internal static void ActivityStarted() => Send("ServerControl", "CallBackJava", ServerSettings);

        /// Answers a call on the game's activity (or any other Java object: the default value).
        internal static object Answer(string className, string method, object[] a)
        {
            if (className != Activity) return null;
            switch (method)
            {
                // Pay SDK (PayThreeNet, PaySMSBase)
                case "Init": // (receiverName, receiveMethod): where purchase results go
                    payObject = (string)a[0]; payMethod = (string)a[1];
                    return null;
                case "Billing": // (itemId) or (itemId, count)
                    string item = a[0].ToString();
                    string result = payNext ? string.Format(Paid, item, "ANDROID" + (++orders)) : string.Format(Cancelled, item);
                    payNext = false;
                    Send(payObject, payMethod, result);
                    return null;
                case "QueryOrderSuccee": // paid orders not yet delivered: none
                case "ReplenishiPay":    // orders to make up: none
                    return null;
                case "GetChannelID": return "THREENET";
                case "GetVersionName": return "1.7";
                case "GetVersionCode": return 9;
                case "GetMobileType": return 1;
                case "isMusicEnabled": return 1;
                case "ShowAllShare": return true;

                // Ads (ADStrategy)
                case "ShowIncentiveVideoAdv": // (objectName, method)
                    Send((string)a[0], (string)a[1], VideoWatched);
                    return null;
                case "isVideoRevive": return true;

                // Login (PayThreeNet, OptionPanelLogic)
                case "QQLogin":
                case "WXLogin":
                case "YKLogin": // (objectName, method)
                    loggedIn = true;
                    Send((string)a[0], (string)a[1], GuestLogin);
                    return null;
                case "GetLoginPlatform": return loggedIn ? Guest : NotLoggedIn;
                case "letUserLogout":
                    loggedIn = false;
                    return null;

                // Interstitials, banners, shares, more games, exit, player info: logged only.
                default: return null;
            }
        }

        /// UnitySendMessage(objectName, method, text), delivered on the next frame.
        static void Send(string objectName, string method, string text)
        {
            Engine.Schedule(Time.time + Engine.FrameTime, null, () =>
            {
                Log("UnitySendMessage(" + objectName + ", " + method + ", " + text + ")");
                var receiver = GameObject.Find(objectName);
                if (receiver == null) Debug.Log("Android: no object " + objectName + " to send " + method + " to");
                else receiver.SendMessage(method, text);
            });
        }
    }
}
