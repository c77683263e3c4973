// Stand-in for Unity Ads: no video is fetched; showing one prints it and reports it watched.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId) { }

        public static void Show(string placementId, ShowOptions options)
        {
            Console.WriteLine("video shown: " + placementId);
            options.resultCallback(ShowResult.Finished);
        }
    }
}
