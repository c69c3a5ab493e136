// Stand-in for Unity Ads (UnityEngine.Advertisements): after Initialize an ad is always ready, and
// showing one ends it at once as watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private static bool initialized;

        public static void Initialize(string gameId)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            if (options != null && options.resultCallback != null)
            {
                options.resultCallback(initialized ? ShowResult.Finished : ShowResult.Failed);
            }
        }

        /// <summary>
        /// For tests: back to not initialised, as on a fresh launch.
        /// </summary>
        public static void Reset()
        {
            initialized = false;
        }
    }
}
