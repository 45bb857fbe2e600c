/*
 * Wraps Unity's Social API for the platform leaderboard and achievements. It logs in the local
 * user, shows the leaderboard and achievement screens, reports a score and unlocks an achievement
 * by index. Every call except LoginGameCenter does nothing unless the local user is already
 * authenticated, so a successful login has to come first. The component makes itself a persistent
 * singleton in Start rather than Awake, so instance is null until Start has run.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class LeaderBoardController : MonoBehaviour {

    public static LeaderBoardController instance;
    private const string _leaderboard = "cs_bestscore";
    private const string _play50times = "hopplay50times";
    private const string _ballUnlock = "hopunlockball";
    private const string _platUnlock = "hopunlockplatform";
    private const string _have500Diamonds = "hophave500diamonds";
    private const string _buy500Diamonds = "hopbuy500diamonds";
    private const string _achieve50Scores = "hopachieve50scores";
    private const string _achieve100Scores = "hopachieve100scores";

    /// <summary>
    /// UnlockAchievements indexes this array: index 0 is the id in _play50times and index 6 is the
    /// id in _achieve100Scores. Any index outside 0 to 6 throws.
    /// </summary>
    private string[] achievements_name = { _play50times, _ballUnlock, _platUnlock, _have500Diamonds, _buy500Diamonds, _achieve50Scores, _achieve100Scores };
    
	// Use this for initialization
	void Start () {
        MakeSingleton();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void MakeSingleton() {
        if (instance != null) {
            Destroy(gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void OpenLeaderboards() {
        if (Social.localUser.authenticated) {
            Social.ShowLeaderboardUI();
        }
    }

    public void OpenAchievements() {
        if (Social.localUser.authenticated) {
            Social.ShowAchievementsUI();
        }
        
    }

    public void LoginGameCenter() {
       // Authentication is only requested when not already signed in; the callback only logs the
       // outcome.
       if(!Social.localUser.authenticated) {
            Social.localUser.Authenticate((bool success) => {
                if (success) {
                    Debug.Log("Login thanh cong nha cu");
                } else {
                    Debug.Log("Can not login. Please input your account to game center.");

                }
            });
        }
    }
    



    public void ReportScore(int _score) {
        if (Social.localUser.authenticated) {
            // All scores go to the single board id in _leaderboard. Only success is logged, so a
            // failed report passes silently.
            Social.ReportScore(_score, _leaderboard, (bool success) => {
                if (success) {
                    Debug.Log("Report Score Successful!!!");
                }
            });
        }
    }

    public void UnlockAchievements(int index) {
        if (Social.localUser.authenticated) {
            // Reports 100 percent progress, which unlocks the achievement in one call. As with
            // scores, failures are not logged.
            Social.ReportProgress(achievements_name[index], 100, (bool success) => {
                if (success) {
                    Debug.Log("Achievement Unlock Successful!!!");
                }
            });
        }      
    }
}
