// Stand-in for the Android native plugin: popups and status bar only log their text.
using UnityEngine;

public enum AndroidDialogResult { YES, NO, CLOSED }

public static class AN_PoupsProxy
{
    public static void showMessage(string title, string message) => Debug.Log(title + ": " + message);
}

public class AndroidMessage
{
    public string title, message;
    public static AndroidMessage Create(string title, string message)
    {
        Debug.Log(title + ": " + message);
        return new AndroidMessage { title = title, message = message };
    }
}

public static class SA_StatusBar
{
    private static string _text = "";
    public static string text { get => _text; set { _text = value; Debug.Log("Status: " + value); } }
}
