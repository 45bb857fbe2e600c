/*
 * Drives the menu and in-game buttons. It starts the Facebook SDK, shows the stored high score,
 * and asks the leaderboard to log in shortly after start. Button presses become scene loads and
 * updates to the shared GV, DatabaseController, MusicController and PlayerController instances.
 * Pause, the SDK hide callback and the gender buttons all write Time.timeScale, which every scaled
 * timer in the game shares. Retry and Home close the run through PlayerController, so they need
 * one in the scene.
 */
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuController : MonoBehaviour
{
    public GameObject maleBtn;
    public GameObject femaleBtn;
    public GameObject musicBtn;
    public GameObject pauseMenu;
    public GameObject playBtn;
    public GameObject pauseBtn;
    public Text highScoreTxt;
    public static MenuController instance;
    public string FBtitle;
    public string FBdescription;

	void Awake () {

		if(musicBtn != null){
			// The MusicController is looked up on each click rather than cached, so whichever one
			// is alive at that moment is used.
			musicBtn.GetComponent<Button>().onClick.AddListener(delegate(){ FindObjectOfType<MusicController>().SetSound(); });
		}
		FB.Init(InitCallback, OnHideUnity);
	}
        
    void InitCallback (){}

    /// <summary>
    /// The SDK calls this when it covers or uncovers the game; zero timeScale freezes scaled time
    /// while the game is hidden.
    /// </summary>
    void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }

    // Use this for initialization
    void Start()
    {
        Singleton();
       
        
        if (highScoreTxt != null)
        {
            highScoreTxt.text = "High score: " + DatabaseController.instance.highScore.ToString();
        }
        
        StartCoroutine(WaitForSetup());
    }

    IEnumerator WaitForSetup()
    {
        // WaitForSeconds counts scaled time, so this login waits while timeScale is 0.
        yield return new WaitForSeconds(0.1f);
        LeaderBoardController.instance.LoginGameCenter();
    }

    void Singleton()
    {
        // Unity's null check treats a destroyed instance as null, so after a scene reload the new
        // controller takes over; a duplicate in the same scene is destroyed at frame end, though
        // the rest of Start still runs.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    #region UI
    public void Pause()
    {
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        gameObject.SetActive(false);
    }

    public void UnPause()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        pauseBtn.SetActive(true);
    }

    public void Play()
    {
        // LoadScene completes on the next frame, so the sprite name set below is already in GV
        // when GamePlay starts.
        SceneManager.LoadScene("GamePlay");
        GV.Instance.SelectedSpriteName = DatabaseController.instance.SelectedSpriteName;
    }
    public void Retry()
    {
        PlayerController.instance.OnPlayerDeath();
        Debug.Log("in retry");
        SceneManager.LoadScene("GamePlay");
        MusicController.instance.PlayAgain();
        GV.Instance.CurPlayerScore = 0;
    }
    public void Home()
    {
        PlayerController.instance.OnPlayerDeath();
        SceneManager.LoadScene("GameMenu");
        GV.Instance.CurPlayerScore = 0;
        // A value of 1 returns early and PlayAgain itself returns for 2, so music restarts here
        // only while the key is unset or holds another value.
        if (PlayerPrefs.GetInt("AudioSouce") == 1) { 
            return;
        }
        MusicController.instance.PlayAgain();
    }


    public void SelectMale() {
        GV.Instance.Gender = GV.GENDER.MALE;
        SceneManager.LoadScene("GamePlay");
        GV.Instance.SelectedSpriteName = DatabaseController.instance.SelectedSpriteName;
        // Time may still be frozen by Pause or the hide callback, and the new run needs it moving.
        if(Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }
    public void SelectFemale()
    {
        GV.Instance.Gender = GV.GENDER.FEMALE;
        SceneManager.LoadScene("GamePlay");
        GV.Instance.SelectedSpriteName = DatabaseController.instance.SelectedSpriteName;
        if (Time.timeScale == 0)
        {
            Time.timeScale = 1;
        }
    }

    public void ShareFB()
    {
        FB.ShareLink(FBtitle, FBdescription);
    }

    public void OpenLeaderboard()
    {
        LeaderBoardController.instance.OpenLeaderboards();
    }

    public void OpenMoreGames()
    {
        Application.OpenURL("https://itunes.apple.com/us/developer/sample-studio/id0000000000");
    }

    public void OpenShop()
    {
        SceneManager.LoadScene("GameShop");
    }

    public void ChangeMusic()
    {
        if (musicBtn == null)
        {
            return;
        }
        // An unset key (0) matches neither branch, so the icon keeps its current sprite.
        if (PlayerPrefs.GetInt("AudioSouce") == 1)
        {
            musicBtn.GetComponent<Image>().overrideSprite = Resources.Load("MusicON", typeof(Sprite)) as Sprite;
            
        }
        else if(PlayerPrefs.GetInt("AudioSouce") == 2)
        {
            musicBtn.GetComponent<Image>().overrideSprite = Resources.Load("MusicOFF", typeof(Sprite)) as Sprite;
        }
    }

    public void OpenRateGames()
    {
        Application.OpenURL("market://details?id="+"YOUR_ID");
    }

    #endregion
}
