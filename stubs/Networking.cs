// Stand-in for Unity's UnityWebRequest (Unity is not on these machines): a plain GET over HttpClient, only as far
// as CheckVersionCode calls it.
using System;
using System.Net.Http;

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        string url;

        public bool isNetworkError { get; private set; }

        public string error { get; private set; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        /// <summary>Sends the request and waits for the answer; yielding the result waits a frame.</summary>
        public object Send()
        {
            try
            {
                using var client = new HttpClient();
                client.GetAsync(url).Result.Dispose();
            }
            catch (Exception e)
            {
                isNetworkError = true;
                error = e.GetBaseException().Message;
            }
            return null;
        }
    }
}
