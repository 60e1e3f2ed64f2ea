/*
 * Keeps one ad manager alive across scene loads that starts an ad SDK and shows a capped number of
 * interstitials. Start stores the instance, fixes rnd at 0.6 and calls InitializeAds; rnd then
 * chooses the SDK both there and in ShowAds.
 */
using UnityEngine;


public class adsmanager : MonoBehaviour
{
    public static adsmanager instance;
    /// <summary>
    /// Interstitials left; ShowAds lowers it once per call, so the default 5 lets at most five
    /// calls reach the show branch.
    /// </summary>
    public float threshold = 5;
    float rnd;
    string applovin;
    string cb_appid;
    string cb_appsignature;

    public bool isalternative;

    string heyzapkey = "YOUR_HEYZAP_PUBLISHER_ID";
    string norsaza_applovinkey = "YOUR_APPLOVIN_SDK_KEY";
    string norsaza_cb_appid = "YOUR_CHARTBOOST_APP_ID";
    string norsaza_cb_appsignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    string renrivo_applovinkey = "YOUR_APPLOVIN_SDK_KEY";
    string renrivo_cb_appid = "YOUR_CHARTBOOST_APP_ID";
    string renrivo_cb_appsignature = "YOUR_CHARTBOOST_APP_SIGNATURE";

    int alternative;

    void Start()
    {

        instance = this;
        DontDestroyOnLoad(instance);
        rnd = 0.6f;
        InitializeAds();
        

    }
    public void InitializeAds()
    {
        // With rnd at 0.6 the Heyzap branch runs. From 0.7 to below 0.85 AppLovin gets a key, and
        // any value from 0.7 up initializes AppLovin and preloads an interstitial.
        if (rnd < 0.7)
        {
            Heyzap.HeyzapAds.Start(heyzapkey, Heyzap.HeyzapAds.FLAG_NO_OPTIONS);
        }
        else
        {
            if (rnd < 0.85f && rnd >= 0.7f)
            {
                AppLovin.SetSdkKey(norsaza_applovinkey);
                applovin = norsaza_applovinkey;

            }


            AppLovin.InitializeSdk();
            AppLovin.PreloadInterstitial();
        }
    }

    public void ShowAds()
    {
            bool altstatus = isalternative;

            if (altstatus)
            {
                if (alternative % 2 != 0)
                    altstatus = false;
            }
            // threshold drops even when the Heyzap show branch is skipped.
            if (threshold > 0)
            {
                if (rnd  < 0.7)
                {
                    Heyzap.HZInterstitialAd.Show();
                }
                threshold--;
            }

    }
}
