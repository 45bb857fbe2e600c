/*
 * Keeps one persistent controller that loads the save file on Start, copies its values into public
 * fields that other scripts read and change, and writes them back through Save. When the file is
 * absent, Load sets defaults and creates the file with them. Otherwise Load deserializes a Data,
 * and on any failure it falls back to the defaults. Save only opens an existing file, so it relies
 * on Load having created it first. filePath is appended to persistentDataPath with no separator
 * added, so any separator must be part of filePath.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class DatabaseController : MonoBehaviour {

    public static DatabaseController instance;
    public string filePath;
    [HideInInspector]
    public Data data;

    private bool isFirstTimePlayGame;

    [HideInInspector]
    public bool[] itemUnlockStatus;


    [HideInInspector]
    public int highScore;

    public string SelectedSpriteName;

    /// <summary>
    /// Fixed length of the unlock array. Index 0 is always forced unlocked.
    /// </summary>
    int charsAmount = 10;

    private void Awake () {
        MakeSingleton ();
    }

    // Use this for initialization
    void Start () {
       
        Load ();

    }

   

    void Load() {

        // A missing file is treated as the first play: defaults are set and then written out at
        // once, so later Save calls find the file.
        if (!File.Exists (Application.persistentDataPath + filePath)) {
            InitializeGameVariables ();

            FileStream file = null;
            try {
                file = File.Create (Application.persistentDataPath + filePath);
                data = new Data( charsAmount);
                data.IsFirstTimePlayGame = isFirstTimePlayGame;

                data.HighScore = highScore;
                data.SelectedSpriteName = SelectedSpriteName;
                // Array assignment shares the reference, so the Data holds this same array in
                // place of the one its constructor made.
                data.CharLockState = itemUnlockStatus;

                BinaryFormatter bf = new BinaryFormatter ();
                bf.Serialize (file, data);

            } catch (Exception e) {
                Debug.Log ("error: " + e);
            } finally {
                if (file != null)
                    file.Close ();
            }

        } else {
            FileStream file = null;
            try {
                BinaryFormatter bf = new BinaryFormatter ();
                // Only the Data type may be read back; any other type in the stream throws, is
                // logged, and the defaults are used.
                bf.Binder = new DataBinder ();
                file = File.Open (Application.persistentDataPath + filePath, FileMode.Open);
                data = (Data)bf.Deserialize (file);

                // A file that loads means the game has been played before, so the first-play flag
                // is set false whatever value was stored.
                isFirstTimePlayGame = false;
                highScore = data.HighScore;
                itemUnlockStatus = data.CharLockState;
                SelectedSpriteName = data.SelectedSpriteName;

                // itemUnlockStatus and data.CharLockState are the same array, so this also changes
                // the loaded Data. An empty stored array throws here and the catch below falls
                // back to defaults.
                itemUnlockStatus [0] = true;
            } catch (Exception e) {
                Debug.Log ("error: " + e);
                // Only the in-memory state resets here; a corrupt or rejected file stays on disk
                // until the next Save writes over it.
                InitializeGameVariables ();
            } finally {
                if (file != null)
                    file.Close ();
            }
        }

    }

    public void Save() {

        FileStream file = null;
        try {
            data = new Data (charsAmount);
            data.IsFirstTimePlayGame = isFirstTimePlayGame;
            data.HighScore = highScore;
            data.SelectedSpriteName = SelectedSpriteName;
            data.CharLockState = itemUnlockStatus;

            BinaryFormatter bf = new BinaryFormatter ();

            // FileMode.Open throws if the file is missing; that error is only logged and nothing
            // is written.
            file = File.Open (Application.persistentDataPath + filePath, FileMode.Open);
            bf.Serialize (file, data);
        } catch (Exception e) {
            Debug.Log ("error: " + e);
        } finally {
            if (file != null)
                file.Close ();
        }

    }

    void InitializeGameVariables() {
        isFirstTimePlayGame = true;
        highScore = 0;
        SelectedSpriteName = "加拿大";

        itemUnlockStatus = new bool[charsAmount];
        itemUnlockStatus [0] = true;

    }

    /// <summary>
    /// Keeps the first instance across scene loads; any later copy destroys its own GameObject, so
    /// one controller owns the file.
    /// </summary>
    void MakeSingleton() {
        if (instance != null) {
            Destroy (gameObject);
        } else {
            instance = this;
            DontDestroyOnLoad (gameObject);
        }
    }

    /// <summary>
    /// Matches on the type name alone and ignores assemblyName.
    /// </summary>
    sealed class DataBinder : SerializationBinder {
        public override Type BindToType (string assemblyName, string typeName) {
            if (typeName == typeof (Data).FullName)
                return typeof (Data);
            throw new SerializationException ("Unexpected type: " + typeName);
        }
    }

}
