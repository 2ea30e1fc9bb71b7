// Stand-in for Unity Ads (UnityEngine.Advertisements): there is no ad network here, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return false;
        }
    }
}
