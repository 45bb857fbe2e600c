// Stand-in for the Facebook SDK, an outside sign-in and sharing service that is not rebuilt here: init answers at
// once, and a share prints what it was given while the game is hidden and shown again through the hide callback.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        static Action<bool> hideUnity;

        public static void Init(Action onInitComplete, Action<bool> onHideUnity)
        {
            hideUnity = onHideUnity;
            onInitComplete();
        }

        public static void ShareLink(string contentTitle, string contentDescription)
        {
            hideUnity?.Invoke(false);
            Debug.Log("Facebook share: " + contentTitle + " / " + contentDescription);
            hideUnity?.Invoke(true);
        }
    }
}
