using UnityEngine.Advertisements;

public static class UnityAdsHelper
{
    public static bool isShowing { get { return Advertisement.isShowing; } }

    public static bool IsReady(string zone)
    {
        return Advertisement.IsReady(zone);
    }

    public static void ShowAd(string zone)
    {
        ShowOptions options = new ShowOptions();
        // Only a video watched to the end sets finishedVideo; a skipped or failed one sets nothing.
        options.resultCallback = result =>
        {
            if (result == ShowResult.Finished)
            {
                GameManager.Instance.finishedVideo = true;
            }
        };
        Advertisement.Show(zone, options);
    }
}
