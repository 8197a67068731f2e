// Stand-in of the Umeng analytics SDK (not served here): an analytics service is not rebuilt, so what the
// app tracks goes nowhere.
namespace UmengSDK
{
    public static class UmengAnalytics
    {
        public static void TrackPageStart(string pageName)
        {
        }

        public static void TrackPageEnd(string pageName)
        {
        }

        public static void TrackEvent(string eventId)
        {
        }

        public static void TrackError(string error)
        {
        }
    }
}
