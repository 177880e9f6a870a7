// Stand-in for the Android native plugin: lazily created singleton.
public static class SA_Singleton<T> where T : class, new()
{
    private static T _instance;
    public static T Instance => _instance ??= new T();
    public static bool IsDestroyed => false;
    internal static void Forget() { _instance = null; }
}

// Stand-in for the Android native plugin: a new run of the host (or a test) starts the plugin afresh.
public static class AndroidNativePlugin
{
    public static void Reset()
    {
        SA_Singleton<AndroidAdMobController>.Forget();
        SA_Singleton<GooglePlayManager>.Forget();
        SA_Singleton<GooglePlayConnection>.Forget();
        AndroidInAppPurchaseManager.Reset();
        GooglePlayConnection.Reset();
        GooglePlayManager.Reset();
    }
}
