// Stand-in for the Unity engine's ad service: a video plays at once and reports Finished; the next
// one takes 5 s of game time to load.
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
        internal static double readyAt;

        public static bool isShowing { get { return false; } }

        public static bool IsReady(string zone) { return World.time >= readyAt; }

        public static void Show(string zone, ShowOptions options)
        {
            Console.WriteLine("Advertisement: a video plays in " + zone);
            readyAt = World.time + 5;
            options.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
