// Stand-in for the Unity Ads SDK: once initialized with a non-empty game ID every placement is
// ready, and a shown advert plays to its end at once, printing what happens.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        private static string GameId;

        public static void Initialize(string gameId, bool testMode)
        {
            GameId = gameId;
            Debug.Log("Unity Ads: initialized with game ID '" + gameId + "', test mode " + testMode);
        }

        public static bool IsReady(string placementId)
        {
            return !string.IsNullOrEmpty(GameId);
        }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("Unity Ads: " + placementId + " " + result);
            if (showOptions.resultCallback != null)
            {
                showOptions.resultCallback(result);
            }
        }
    }
}
