/*
 * Serializable save record holding the first-play flag, one unlock flag per character, the high
 * score and the selected sprite name. DatabaseController fills one and writes it with
 * BinaryFormatter.
 */
using System;


[Serializable]
public class Data {

    private bool _isFirstTimePlayGame;

    private bool[] _charLockState;

    private int _highScore;

    private String _selectedSpriteName;


    /// <summary>
    /// Allocates one unlock flag per character and unlocks index 0, so charsAmount must be at least
    /// 1 or the index throws.
    /// </summary>
    public Data(int charsAmount) {
        _charLockState = new bool[charsAmount];
        _charLockState [0] = true;
    }


    public bool IsFirstTimePlayGame {
        get {
            return _isFirstTimePlayGame;
        }

        set {
            _isFirstTimePlayGame = value;
        }
    }

    public bool[] CharLockState {
        get {
            return _charLockState;
        }

        set {
            _charLockState = value;
        }
    }

    public int HighScore {
        get {
            return _highScore;
        }

        set {
            _highScore = value;
        }
    }

    public string SelectedSpriteName {
        get {
            return _selectedSpriteName;
        }

        set {
            _selectedSpriteName = value;
        }
    }
}
