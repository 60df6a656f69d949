/*
 * Exposes the active BrandingData through static read-only properties, so the rest of the game
 * reads branding settings without holding the object. Initialize, Store or New must set that
 * object before any property is read. Each getter reads currentBrandingData directly, with no null
 * check. Initialize adjusts platform-dependent flags before storing, while Store keeps the data as
 * given.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Branding {
    /// <summary>
    /// Shared by every property and replaced whole by Store, Initialize or New.
    /// </summary>
    private static BrandingData currentBrandingData;

    #region Properties
    public static string name {
        get {
            return currentBrandingData.name;
        }
    }

    public static bool showLogo {
        get {
            return currentBrandingData.showLogo;
        }
    }
    public static bool showBadge {
        get {
            return currentBrandingData.showBadge;
        }
    }
    public static Sprite logo {
        get {
            return currentBrandingData.logo;
        }
    }
    public static Sprite badge {
        get {
            return currentBrandingData.badge;
        }
    }

    public static string defaultURL {
        get {
            return currentBrandingData.defaultURL;
        }
    }

    public static bool showSplash {
        get {
            return currentBrandingData.showSplash;
        }
    }
    public static Sprite splash {
        get {
            return currentBrandingData.splash;
        }
    }
    public static Sprite splashBackground {
        get {
            return currentBrandingData.splashBackground;
        }
    }
    public static string splashURL {
        get {
            return currentBrandingData.splashURL;
        }
    }

    public static bool showMoreGames {
        get {
            return currentBrandingData.showMoreGames;
        }
    }
    public static string moreGamesURL {
        get {
            return currentBrandingData.moreGamesURL;
        }
    }

    public static bool showLinks {
        get {
            return currentBrandingData.showLinks;
        }
    }
    public static bool clickableLinks {
        get {
            return currentBrandingData.clickableLinks;
        }
    }

    public static bool showAdvertisement {
        get {
            return currentBrandingData.showAdvertisement;
        }
    }
    public static Sprite advertisement {
        get {
            return currentBrandingData.advertisement;
        }
    }
    public static string advertisementURL {
        get {
            return currentBrandingData.advertisementURL;
        }
    }

    public static bool useLeaderBoards {
        get {
            return currentBrandingData.useLeaderBoards;
        }
    }
    public static bool allowSubmitScore {
        get {
            return currentBrandingData.allowSubmitScore;
        }
    }

    public static string smallPrint {
        get {
            return currentBrandingData.smallPrint;
        }
    }

    public static bool sitelock {
        get {
            return currentBrandingData.sitelock;
        }
    }

    public static SitelockData sitelockData {
        get {
            return currentBrandingData.sitelockData;
        }
    }

    public static bool analytics {
        get {
            return currentBrandingData.analytics;
        }
    }
    public static bool advertisements {
        get {
            return currentBrandingData.advertisements;
        }
    }
    #endregion

    /// <summary>
    /// Changes the passed object in place before storing it. Sitelock stays on only for WebGL, and
    /// advertisements stay on only in the editor or on Android and iOS. Example: a desktop player
    /// loses both flags, while the editor keeps advertisements.
    /// </summary>
    public static void Initialize(BrandingData aBrandingData) {
        if (Game.platform.currentPlatform != GamePlatformData.SupportedPlatforms.WebGL) {
            aBrandingData.sitelock = false;
        }

        if (!Application.isEditor && (Game.platform.currentPlatform != GamePlatformData.SupportedPlatforms.Android && Game.platform.currentPlatform != GamePlatformData.SupportedPlatforms.iOS)) {
            aBrandingData.advertisements = false;
        }

        Store(aBrandingData);
    }

    /// <summary>
    /// Stores the data without the platform checks that Initialize applies.
    /// </summary>
    public static void Store(BrandingData aBrandingData) {
        currentBrandingData = aBrandingData;
    }

    //Creates a new Branding and sets it as the current.
    public static BrandingData New(string aNewBrandingName) {
        BrandingData newBranding = new BrandingData();

        newBranding.name = aNewBrandingName;
        // The same instance goes to the GameScript on _Game and to currentBrandingData, so edits
        // through either show in both.
        GameObject.Find("_Game").GetComponent<GameScript>().branding = newBranding;
        currentBrandingData = newBranding;
        return newBranding;
    }
}
