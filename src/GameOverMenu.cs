/*
 * Drives the game-over panel. Each frame it mirrors the current score, the stored high score and
 * the player's distance text. Play resumes either directly through Continue or, after an ad,
 * through a result from the SDK event dispatcher. Resuming clears enemies, restarts the spawner
 * coroutine and the music, and hides the panel. A failed ad instead hides the continue button and
 * plays the death sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverMenu : MonoBehaviour {
    public Text playerScoreText, playerBestScoreText, distanceTxt;
    public GameObject continueBtn, shareBtn, retryBtn, homebtn, moreBtn, lboardBtn, rateBtn;
    int continueCount;
    bool isContinue;
    int count = 5;
    void Awake() {
        isContinue = true;
    }

    void Start() {
        // Subscribes under the continue button's SDK button type. OnDestroy removes the listener
        // by the same key, so that button needs its SDKUI component until then.
        SDKEventDispatcher.Instance.AddEventListener((ushort)continueBtn.GetComponent<SDKUI>().m_BtnType, OnAdClosed);
    }

    void OnDestroy() {
        SDKEventDispatcher.Instance.RemoveEventListener((ushort)continueBtn.GetComponent<SDKUI>().m_BtnType, OnAdClosed);
    }

    void OnAdClosed(object watched) {
        // The payload is cast to bool, and any other payload type throws here.
        ContinueGame((bool)watched);
    }
    void Update() {
        playerScoreText.text = "分数: " + GV.Instance.CurPlayerScore.ToString();
        playerBestScoreText.text = "最高分: " + DatabaseController.instance.highScore.ToString();
        distanceTxt.text = PlayerController.instance.distanceTxt.text;
    }

    public void Continue() {
        GV.Instance.CanoSpeed = 3.5f;
        SpawnerController.instance.DestroyAllEnemies();
        SpawnerController.instance.StartCoroutine(SpawnerController.instance.SpawnObjects());
        MusicController.instance.PlayAgain();
        this.gameObject.SetActive(false);
    }

    public void ContinueGame(bool success) {
        if (success) {
            // Unlike Continue, this path restores speed through ResetGameValues and clears
            // isContinue.
            GV.Instance.ResetGameValues();
            SpawnerController.instance.DestroyAllEnemies();
            SpawnerController.instance.StartCoroutine(SpawnerController.instance.SpawnObjects());
            MusicController.instance.PlayAgain();
            this.gameObject.SetActive(false);
            isContinue = false;
        } else {
            continueBtn.SetActive(false);
            MusicController.instance.PlaySound(SoundType.DEATH, 1f);
        }
            
    }
}
