// Stands in for Unity's AndroidJavaClass / AndroidJavaObject and the host app's activity behind them: calls are printed, getPetid / getToken answer the settings.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A Java object of the host app; every method call prints `[android] METHOD ARGS`.
    /// </summary>
    public class AndroidJavaObject
    {
        public AndroidJavaObject(string className, params object[] args) { }

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        public T Call<T>(string methodName, params object[] args) => Answer<T>(Invoke(methodName, args));

        public void CallStatic(string methodName, params object[] args) => Invoke(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(Invoke(methodName, args));

        /// <summary>
        /// UnityPlayer's currentActivity is the host activity; other fields are unset.
        /// </summary>
        public T GetStatic<T>(string fieldName) =>
            fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("android.app.Activity") : default;

        static string Invoke(string method, object[] args)
        {
            Console.WriteLine(("[android] " + method + " " + string.Join(" ", args ?? new object[0])).TrimEnd());
            return method == "getPetid" ? StandIn.Setting("STANDIN_PET_ID", "") : method == "getToken" ? StandIn.Setting("STANDIN_PET_TOKEN", "") : null;
        }

        static T Answer<T>(string answer) => answer != null && typeof(T) == typeof(string) ? (T)(object)answer : default;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
