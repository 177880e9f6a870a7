/*
 * Reports whether an Android app with the given package id is installed, by asking the current
 * activity's PackageManager for that package's launch intent through Unity's Java bridge.
 */
using UnityEngine;

public class Other
{
    public static bool GetApplicationInstalled(string bundleID)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");
       
        AndroidJavaObject launchIntent = null;
        try
        {
            launchIntent = packageManager.Call<AndroidJavaObject>("getLaunchIntentForPackage", bundleID);
        }
        catch (System.Exception)
        {
            // the application is not installed
        }

        // A thrown exception and a null intent both count as not installed.
        if (launchIntent == null)
            return false;   // not
        return true;        // installed
    }
}
