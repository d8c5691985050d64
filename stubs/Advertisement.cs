// Stand-in for the ad service. There is no ad network here: a rewarded video "plays" at once and
// reports that it was watched to the end.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public static class Advertisement
    {
        public static void Show(string placementId, System.Action<ShowResult> resultCallback)
        {
            Debug.Log("Ad shown: " + placementId);
            resultCallback(ShowResult.Finished);
        }
    }
}
