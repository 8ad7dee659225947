/*
 * Holds store links for rating and cross-promotion, plus the ad game ids, as static strings. Init
 * chooses the Google Play entries and the Android ad id as the active values. RATE_ME_URL,
 * PROMO_URL and adsGameId only hold usable values after Init has run, and nothing here ever
 * selects the other store entries.
 */
using UnityEngine;


public class Config
{

    //GOOGLE PLAY
    public static string RATE_ME_GOOGLE_PLAY = "https://play.google.com/store/apps/details?id=com.example.escapegame";
    public static string RATE_ME_AMAZON = "amzn://apps/android?p=com.example.escapegame";
    public static string RATE_ME_IOS = "https://itunes.apple.com/app/escape-game/id0000000000";

    public static string RATE_ME_URL = "www.google.com";

    public static string PROMO_GOOGLE_PLAY = "https://play.google.com/store/apps/details?id=com.example.puzzlegame&referrer=utm_source%3DMachine-City%26utm_medium%3Dcrosspromotion%26utm_campaign%3DMachine-City";
    public static string PROMO_IOS = "https://itunes.apple.com/app/puzzle-game/id0000000001";
    public static string PROMO_URL = "www.google.com";

    public static string androidGameId = "YOUR_ANDROID_GAME_ID";
    public static string iOsGameId = "YOUR_IOS_GAME_ID";
    public static string adsGameId = string.Empty;

    public static void Init()
    {
        RATE_ME_URL = RATE_ME_GOOGLE_PLAY;
        PROMO_URL = PROMO_GOOGLE_PLAY;
        adsGameId = androidGameId;
    }

}
