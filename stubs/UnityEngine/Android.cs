// Stand-in for the Unity engine: AndroidJavaClass / AndroidJavaObject, answered by a pretend device (AndroidDevice).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class AndroidDevice
    {
        public static readonly HashSet<string> installed = new HashSet<string>();
        public static void Install(string packageId) => installed.Add(packageId);
    }

    // Knows currentActivity, getPackageManager and getLaunchIntentForPackage (null when the package is not installed).
    public class AndroidJavaObject
    {
        public readonly string className;
        /// <summary>
        /// Constructor arguments are ignored; Unity passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T GetStatic<T>(string fieldName)
            => fieldName == "currentActivity" && new AndroidJavaObject("android.app.Activity") is T t ? t : default;

        /// <summary>
        /// Other method names return default; Unity invokes the named Java method.
        /// </summary>
        public T Call<T>(string methodName, params object[] args)
        {
            object r = null;
            if (methodName == "getPackageManager") r = new AndroidJavaObject("android.content.pm.PackageManager");
            else if (methodName == "getLaunchIntentForPackage" && AndroidDevice.installed.Contains((string)args[0]))
                r = new AndroidJavaObject("android.content.Intent");
            return r is T t ? t : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
