// Plain stand-in for Unity's ad service (Unity Ads): an ad is always ready, and showing one is logged.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;
        public static void Show() => Debug.Log("Advertisement shown");
    }
}
