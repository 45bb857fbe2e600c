// Stand-in for the ad SDK, an outside ad service that is not rebuilt here: no ad is shown. It prints the kind of
// ad asked for and answers at once that it was watched to the end; only a test's own call to AnswerNext makes
// it answer otherwise.
using System;
using UnityEngine;

public static class AdSdk
{
    static bool nextAnswer = true;

    public static void AnswerNext(bool watched) => nextAnswer = watched;

    /// <summary>Shows an ad of that kind; onClosed gets true when it was watched to the end.</summary>
    public static void Show(string adType, Action<bool> onClosed)
    {
        bool watched = nextAnswer;
        nextAnswer = true;
        Debug.Log("ad " + adType + (watched ? ": watched to the end" : ": closed early"));
        onClosed(watched);
    }
}
