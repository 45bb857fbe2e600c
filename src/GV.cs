/*
 * Lazily created holder for run state that scripts share through Instance: the current score,
 * death count, CanoSpeed, gender, death flag and sprite name.
 */
using UnityEngine;

public class GV {

    private static GV instance;

    public int CurPlayerScore { get; set; }

    public float DeathCount { get; set; }

    public float CanoSpeed { get; set; }

    public GENDER Gender { get; set; }

    public bool IsPlayerDead { get; set; }

    public string SelectedSpriteName { get; set; }

    public enum GENDER {
        MALE, FEMALE
    }

    /// <summary>
    /// The constructor is private, so Instance is the only way to get a GV. CanoSpeed starts at
    /// 3.5, the same value ResetGameValues restores.
    /// </summary>
    GV() {
        CurPlayerScore = 0;
        DeathCount = 0;
        CanoSpeed = 3.5f;
    }

    public static GV Instance {
        get {
            if(instance == null) {
                instance = new GV();
            }
            return instance;
        }
    }

    internal void ResetGameValues() {
        CanoSpeed = 3.5f;
    }
}
