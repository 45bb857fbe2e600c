/*
 * Keeps one sound player alive across scenes, honoring the on/off choice stored under the
 * PlayerPrefs key AudioSouce. The first instance survives scene loads and later copies destroy
 * themselves, so callers go through the static instance. Effects are one-shot clips at the main
 * camera, while the attached AudioSource carries the background track that SetSound and PlayAgain
 * start and DEATH stops.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour {

    public static MusicController instance;

    public AudioSource _audi;
    public AudioClip buttonSound, rewardSound, deathSound, moveSound, hitSound, explosionSound, itemSound;

    void Awake () {
        MakeSingleton();
    }

    // Use this for initialization
    void Start () {
        _audi = GetComponent<AudioSource>();
    }

    void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void PlaySound(SoundType type, float volume) {
        // A stored 2 silences every effect; 1 or unset lets them play.
        if (PlayerPrefs.GetInt("AudioSouce") == 2) {
            return;
        }
        switch (type)
        {
            case SoundType.BUTTON:
                // PlayClipAtPoint spawns a temporary source at the camera, so effects don't cut
                // off the background track; button clicks play at half volume, all other effects
                // at full.
                AudioSource.PlayClipAtPoint(buttonSound, Camera.main.transform.position, 0.5f);
                break;
            case SoundType.REWARD:
                AudioSource.PlayClipAtPoint(rewardSound, Camera.main.transform.position, 1);
                break;
            case SoundType.DEATH:
                // The background track stops so the death clip plays alone; PlayAgain restarts it.
                _audi.Stop();
                AudioSource.PlayClipAtPoint(deathSound, Camera.main.transform.position, 1);
                break;
            case SoundType.MOVE:
                AudioSource.PlayClipAtPoint(moveSound, Camera.main.transform.position, 1);
                break;
            case SoundType.HIT:
                AudioSource.PlayClipAtPoint(hitSound, Camera.main.transform.position, 1);
                break;
            case SoundType.EXPLOSION:
                AudioSource.PlayClipAtPoint(explosionSound, Camera.main.transform.position, 1);
                break;
            case SoundType.ITEM:
                AudioSource.PlayClipAtPoint(itemSound, Camera.main.transform.position, 1);
                break;
        }
    }

    public void PlayAgain() {
        if (PlayerPrefs.GetInt("AudioSouce") == 2)
        {
            return;
        }
        _audi.Play();
    }

    /// <summary>
    /// Flips "AudioSouce" between 1 (on) and 2 (off); unset counts as on. The menu shows the new state.
    /// </summary>
    public void SetSound() {
        if (PlayerPrefs.GetInt("AudioSouce") == 2) {
            PlayerPrefs.SetInt("AudioSouce", 1);
            _audi.Play();
        } else {
            PlayerPrefs.SetInt("AudioSouce", 2);
            _audi.Stop();
        }
        // Written out at once so the choice survives the app closing.
        PlayerPrefs.Save();
        MenuController.instance.ChangeMusic();
    }

}
