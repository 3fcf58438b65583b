// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject): the device. Each call is
// logged and answered by the device stand-in registered for it; with none, a call does nothing and
// answers the default value.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        /// The device: answers a call (class name, method, arguments) and may send callbacks.
        public static Func<string, string, object[], object> Device;
        /// Every call made, for the host and the tests to read.
        public static readonly List<string> Calls = new List<string>();
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        protected T Answer<T>(string method, object[] args)
        {
            Calls.Add(className + "." + method + "(" + string.Join(", ", args) + ")");
            Debug.Log("Android: " + Calls[Calls.Count - 1]);
            var v = Device?.Invoke(className, method, args);
            return v is T t ? t : default;
        }

        public void Call(string method, params object[] args) => Answer<object>(method, args);
        public T Call<T>(string method, params object[] args) => Answer<T>(method, args);
        public void CallStatic(string method, params object[] args) => Answer<object>(method, args);
        public T CallStatic<T>(string method, params object[] args) => Answer<T>(method, args);
        public T GetStatic<T>(string field) => typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + field) : Answer<T>(field, new object[0]);
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
