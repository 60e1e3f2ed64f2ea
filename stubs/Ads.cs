// Stand-ins for the ad networks (Heyzap, AppLovin) and Google Analytics: no network here, nothing is
// shown or sent.
using System.Collections.Generic;

namespace Heyzap
{
    public static class HeyzapAds
    {
        public const int FLAG_NO_OPTIONS = 0;
        internal static bool started;

        public static void Start(string publisherId, int options)
        {
            started = true;
        }
    }

    public static class HZInterstitialAd
    {
        public static void Show()
        {
        }
    }

    /// <summary>
    /// A rewarded video is available once the SDK was started.
    /// </summary>
    public static class HZIncentivizedAd
    {
        public static bool IsAvailable()
        {
            return HeyzapAds.started;
        }
    }
}

public static class AppLovin
{
    public static void SetSdkKey(string sdkKey)
    {
    }

    public static void InitializeSdk()
    {
    }

    public static void PreloadInterstitial()
    {
    }
}

/// <summary>
/// Keeps the logged events, one line each, in place of sending them.
/// </summary>
public class GoogleAnalyticsV4
{
    public static GoogleAnalyticsV4 instance = new GoogleAnalyticsV4();
    public readonly List<string> events = new List<string>();

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        events.Add(eventCategory + " / " + eventAction + " / " + eventLabel + " / " + value);
    }
}
