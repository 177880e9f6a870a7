/*
 * Connects to Google Play Games and opens the leaderboard through the plugin's singletons. Awake
 * publishes the instance and subscribes to connection and score events, and OnDestroy removes
 * those handlers only while the plugin singletons still exist. A button press either starts a
 * connection, after which the first player-connected event opens the board, or opens the board at
 * once when already connected. A separate load path fetches boards and reports the player's score
 * in a popup and the status bar.
 */
using UnityEngine;


public class GoogleLiderboardManager : MonoBehaviour {
    private const string LEADERBOARD_NAME = "leaderboard_best_scores";
    private const string LEADERBOARD_ID = "LEADERBOARD_ID_PLACEHOLDER";

    private bool isConnect = false;
    public static GoogleLiderboardManager instance;
    private int score = 100;
    public static GoogleLiderboardManager GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
        GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;
        GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
        GooglePlayManager.ActionScoreSubmited += OnScoreSubmited;
    }

    void Start()
    {
    }

    /// <summary>
    /// Checking IsDestroyed first avoids reaching into plugin singletons that were torn down before
    /// this object.
    /// </summary>
    private void OnDestroy()
    {
        if (!SA_Singleton<GooglePlayConnection>.IsDestroyed)
        {
            GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
            GooglePlayConnection.ActionConnectionResultReceived -= ActionConnectionResultReceived;

        }

        if (!SA_Singleton<GooglePlayManager>.IsDestroyed)
        {
            GooglePlayManager.ActionScoreSubmited -= OnScoreSubmited;
        }
    }

    //-----------------------
    // HELPERS METHODS
    //------------------------

    public void ConncetButtonPress()
    {

        // When not connected this only starts the connection; the board then opens from
        // OnPlayerConnected, not here.
        if (GooglePlayConnection.State != GPConnectionState.STATE_CONNECTED)
        {
            SA_Singleton<GooglePlayConnection>.Instance.Connect();
        }
        else
        {
            showLeaderBoard();
        }


    }

    private void GetAccs()
    {
        SA_Singleton<GooglePlayManager>.Instance.RetrieveDeviceGoogleAccounts();
    }

    private void RetrieveToken()
    {
        SA_Singleton<GooglePlayManager>.Instance.LoadToken();
    }

    private void showLeaderBoardsUI()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
    }

    private void loadLeaderBoards()
    {

        //Load leader bords only if we don't have score yet
        if (SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS) == null)
        {
            GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
            SA_Singleton<GooglePlayManager>.Instance.LoadLeaderBoards();
        }


    }

    public void showLeaderBoard()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowLeaderBoardById(LEADERBOARD_ID);
    }

    public void submitScore(int _score)
    {
        // Scores are submitted by LEADERBOARD_NAME, while showing and loading use LEADERBOARD_ID.
        SA_Singleton<GooglePlayManager>.Instance.SubmitScore(LEADERBOARD_NAME, _score);
    }

    private void ResetBoard()
    {
        SA_Singleton<GooglePlayManager>.Instance.ResetLeaderBoard(LEADERBOARD_ID);
    }

    private void OpenInbox()
    {
        SA_Singleton<GooglePlayManager>.Instance.ShowRequestsAccepDialog();
    }



    public void clearDefaultAccount()
    {
        SA_Singleton<GooglePlusAPI>.Instance.ClearDefaultAccount();
    }


    //--------------------------------------
    //  GP EVENTS
    //--------------------------------------



    private void OnLeaderBoardsLoaded(GooglePlayResult result)
    {

		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
        // On success with the board missing it shows a message and stops; otherwise the score goes
        // to both the status bar and a popup. A failed load shows result.Message in both instead.
        if (result.IsSucceeded)
        {
            if (SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID) == null)
            {
                AN_PoupsProxy.showMessage("Leader boards loaded", "LEADERBOARD_ID_PLACEHOLDER not found in leader boards list");
                return;
            }
			SA_StatusBar.text = "leaderboard_best_scores  score  " + SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS).LongScore.ToString();
            AN_PoupsProxy.showMessage("leaderboard_best_scores  score", SA_Singleton<GooglePlayManager>.Instance.GetLeaderBoard(LEADERBOARD_ID).GetCurrentPlayerScore(GPBoardTimeSpan.ALL_TIME, GPCollectionType.FRIENDS).LongScore.ToString());


        }
        else {

			SA_StatusBar.text = result.Message;
            AN_PoupsProxy.showMessage("Leader-Boards Loaded error: ", result.Message);
        }
       
    }


    private void OnScoreSubmited(GP_LeaderboardResult result)
    {
    }

    //--------------------------------------
    //  Connection Failed Callback
    //--------------------------------------
    void OnPlayerConnected()
    {
            // isConnect lets only the first connection event in this object's lifetime open the
            // board automatically; later reconnections do not.
            if (isConnect == false)
            {
                isConnect = true;
                showLeaderBoard();
            }
    }

    void ActionConnectionResultReceived(GooglePlayConnectionResult result)
    {

        if (result.IsSuccess)
        {
        }
        else
        {
            // A failed connection reports its code in an Android message; a successful one needs
            // no action here.
            AndroidMessage.Create("Cnnection failed with code: ", result.code.ToString());
        }
    }


    private void SighDialogComplete(AndroidDialogResult res)
    {
        if (res == AndroidDialogResult.YES)
        {
            // Answering yes connects with the first entry of deviceGoogleAccountList, so that list
            // must hold at least one account.
            SA_Singleton<GooglePlayConnection>.Instance.Connect(SA_Singleton<GooglePlayManager>.Instance.deviceGoogleAccountList[0]);
        }
    }


    //--------------------------------------
    //  GP EVENTS
    //--------------------------------------



    
    void ActionOAuthTokenLoaded(string token)
    {
        AN_PoupsProxy.showMessage("Token Loaded", SA_Singleton<GooglePlayManager>.Instance.loadedAuthToken);
    }


}
