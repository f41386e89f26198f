// Plain stand-in for the phone side of the game's Java plugin, written for this project (not the
// plugin's code). getUUID answers onJavaCallback(device id) to the object "Auth" at the next frame;
// startPurchase answers onPayCallback to "CCS": "FAIL" (unpaid) unless a test sets
// EngineHost.Device.PayAnswer. Other calls only write a line.
using System;
using EngineHost;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("Java " + methodName + "(" + string.Join(", ", args) + ")");
            if (methodName == "getUUID")
                Engine.Later(() => Reply("Auth", "onJavaCallback", SystemInfo.deviceUniqueIdentifier));
            else if (methodName == "startPurchase")
                Engine.Later(() => Reply("CCS", "onPayCallback", Device.PayAnswer ?? "FAIL"));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("plugin");
            return default(T);
        }

        static void Reply(string objectName, string method, string value)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
