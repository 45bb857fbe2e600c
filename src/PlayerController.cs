/*
 * Steers the player along x toward the last tap and applies pickup and collision rules. Start
 * dresses the player and board from the gender and sprite name the menu left in GV. While
 * GV.CanoSpeed is above 0, Update moves the player and refreshes the distance and coin text. An
 * unprotected hit sets CanoSpeed to 0 and opens the game-over menu, which freezes both.
 * OnPlayerDeath, called from the menu's Retry and Home, records the high score and resets GV.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Starts at (0,0), so before the first tap the player heads toward x = 0.
    /// </summary>
    Vector2 curMousePos;
    public GameObject wall;
    private LineRenderer line;

    public GameObject cano;
    public GameObject board;
    public Text scoreTxt, distanceTxt;

    public GameObject gameOverMenu;

    public Sprite[] sprites;
    float doubleTapDelay = 0.2f;
    float doubleTapTime = 0.0f;
    int toggle = 1;
    float jumpDuration = 1.333f;
    bool isJump = false;
    bool isImmunity = false;

    public GameObject explosion;
    public static PlayerController instance;
    float distance = 0;
    // Use this for initialization
    void Start()
    {
        Singleton();

        // Any gender other than these two keeps the sprite from the scene.
        if (GV.Instance.Gender == GV.GENDER.FEMALE)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[0];
        }
        if (GV.Instance.Gender == GV.GENDER.MALE)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[1];
        }

        if (GV.Instance.SelectedSpriteName != null)
        {
            board.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(GV.Instance.SelectedSpriteName);
        }
    }

    void Singleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Taps while a UI element is selected don't steer, so pressing a button doesn't also
            // move the player.
            if (EventSystem.current.currentSelectedGameObject == null)
            {
                curMousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                MusicController.instance.PlaySound(SoundType.MOVE, 1);
            }
        }
        if (GV.Instance.CanoSpeed > 0)
        {
            // Only x changes, by at most 5 world units per second; y is kept.
            transform.position = Vector2.MoveTowards(transform.position, new Vector3(curMousePos.x, transform.position.y), Time.deltaTime * 5);

            if (GV.Instance.CanoSpeed > 0 && Time.timeScale != 0)
            {
                // distance grows by one per unpaused frame; at distance 250 with CanoSpeed 2 this
                // shows round(2.5 × 2) = 5m.
                distanceTxt.text = Mathf.Round((distance++ / 100) * GV.Instance.CanoSpeed) + "m";
            }
            
            scoreTxt.text = GV.Instance.CurPlayerScore + "C";

        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("immunity") && isImmunity == false)
        {
            Destroy(other.gameObject);
            isImmunity = true;
            GetComponent<Animator>().SetBool("isImmunity", isImmunity);
            MusicController.instance.PlaySound(SoundType.ITEM, 1);
            StartCoroutine(DelayImmunity(2.5f));
        }
        if (other.CompareTag("coin"))
        {            
            MusicController.instance.PlaySound(SoundType.REWARD, 1);
            GV.Instance.CurPlayerScore += 1;
            // On every tenth coin baseSpawnRate drops by 0.1, but only while it is still above
            // 0.4.
            if (GV.Instance.CurPlayerScore > 0 && GV.Instance.CurPlayerScore % 10 == 0)
            {
                if (SpawnerController.instance.baseSpawnRate > 0.4f) { 
                    SpawnerController.instance.baseSpawnRate -= 0.1f;
                }

                Debug.Log(GV.Instance.CurPlayerScore + "--" + SpawnerController.instance.baseSpawnRate);
            }
            Destroy(other.gameObject);
        }
        if (other.CompareTag("midas") && SpawnerController.instance.isMidas == false) {
            SpawnerController.instance.ChangeAllObjectsToCoin();
            MusicController.instance.PlaySound(SoundType.ITEM, 1);
            Destroy(other.gameObject);
        }
        
        if (other.CompareTag("enemy") || other.CompareTag("wall"))
        {
            if (isImmunity == false)
            {
                // Once CanoSpeed is 0 the run has already stopped, so further contacts neither
                // count another death nor reopen the menu.
                if (GV.Instance.CanoSpeed > 0)
                {
                    OnWaitingForContinueBeforeDeath();
                }
            }
            else
            {
                // While immune, enemies are blown up and walls are passed through; Destroy takes
                // effect at frame end, so other.transform still places the explosion.
                if (other.CompareTag("enemy"))
                {
                    Destroy(other.gameObject);
                    MusicController.instance.PlaySound(SoundType.EXPLOSION, 1);
                    Instantiate(explosion, other.transform.position, other.transform.rotation);
                }
            }
        }
    }

    IEnumerator DelayImmunity(float immunityDuration) {
        yield return new WaitForSeconds(immunityDuration);
        isImmunity = false;
        GetComponent<Animator>().SetBool("isImmunity", isImmunity);
    }

    public void OnWaitingForContinueBeforeDeath() {
        GV.Instance.DeathCount += 1;
        // Zero speed halts movement and text updates in Update; the score is saved later by
        // OnPlayerDeath.
        GV.Instance.CanoSpeed = 0;

        gameOverMenu.SetActive(true);
        MusicController.instance.PlaySound(SoundType.HIT, 1);
        MusicController.instance.PlaySound(SoundType.DEATH, 1);
    }
    
    public void OnPlayerDeath()
    {
        // The leaderboard hears only of a new best, but the database is saved every time.
        if (GV.Instance.CurPlayerScore > DatabaseController.instance.highScore)
        {
            DatabaseController.instance.highScore = GV.Instance.CurPlayerScore;
            LeaderBoardController.instance.ReportScore(DatabaseController.instance.highScore);
        }
        DatabaseController.instance.Save();
        GV.Instance.ResetGameValues();
        GV.Instance.CurPlayerScore = 0;        
    }
}
