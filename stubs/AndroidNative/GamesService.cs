// Stand-in for the Android native plugin: Google Play games connection and leaderboards kept in memory.
using System;
using System.Collections.Generic;

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTING, STATE_CONNECTED }
public enum GPBoardTimeSpan { ALL_TIME, TODAY, WEEK }
public enum GPCollectionType { FRIENDS, GLOBAL }

public class GooglePlayConnectionResult
{
    public bool IsSuccess = true;
    public int code;
}

public class GooglePlayResult
{
    public bool IsSucceeded = true;
    public string Message = "";
}

public class GP_LeaderboardResult : GooglePlayResult { public string leaderboardId; }

public class GPScore { public long LongScore; }

public class GPLeaderBoard
{
    public string id;
    public GPScore score;
    public GPScore GetCurrentPlayerScore(GPBoardTimeSpan span, GPCollectionType collection) => score;
}

public class GooglePlayConnection
{
    public static GPConnectionState State { get; private set; } = GPConnectionState.STATE_DISCONNECTED;
    public static event Action<GooglePlayConnectionResult> ActionConnectionResultReceived;
    public static event Action ActionPlayerConnected;
    internal static void Reset() { State = GPConnectionState.STATE_DISCONNECTED; ActionConnectionResultReceived = null; ActionPlayerConnected = null; }

    public void Connect() => Connect(null);

    public void Connect(string account)
    {
        // Connect succeeds at once and fires both events inside the call; the real plugin signs in
        // through Google Play services and reports back later.
        State = GPConnectionState.STATE_CONNECTED;
        ActionConnectionResultReceived?.Invoke(new GooglePlayConnectionResult { IsSuccess = true, code = 0 });
        ActionPlayerConnected?.Invoke();
    }
}

public class GooglePlayManager
{
    public static event Action<GP_LeaderboardResult> ActionScoreSubmited;
    public static event Action<GooglePlayResult> ActionLeaderboardsLoaded;
    internal static void Reset() { ActionScoreSubmited = null; ActionLeaderboardsLoaded = null; }

    public readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    public string shownLeaderBoard;
    public List<string> deviceGoogleAccountList = new List<string>();
    public string loadedAuthToken = "";

    public void SubmitScore(string leaderboardName, long score)
    {
        if (!bestScores.TryGetValue(leaderboardName, out long best) || score > best) bestScores[leaderboardName] = score;
        ActionScoreSubmited?.Invoke(new GP_LeaderboardResult { leaderboardId = leaderboardName });
    }

    public void ShowLeaderBoardById(string id) { shownLeaderBoard = id; }
    public void ShowLeaderBoardsUI() { shownLeaderBoard = "ALL"; }
    public void LoadLeaderBoards() { ActionLeaderboardsLoaded?.Invoke(new GooglePlayResult()); }

    public GPLeaderBoard GetLeaderBoard(string id) =>
        bestScores.TryGetValue(id, out long best) ? new GPLeaderBoard { id = id, score = new GPScore { LongScore = best } } : null;

    public void RetrieveDeviceGoogleAccounts() { }
    public void LoadToken() { }
    public void ResetLeaderBoard(string id) { bestScores.Remove(id); }
    public void ShowRequestsAccepDialog() { }
}

public class GooglePlusAPI
{
    public void ClearDefaultAccount() { }
}
