using UnityEngine;
using System;

//When updating these settings, remember to update the branding if you wish for your updates to take effect.

[Serializable]
public class BrandingData {
    /// <summary>
    /// Hidden in the inspector while staying serialized.
    /// </summary>
    [HideInInspector]
    public string nonSerializableAssetPaths = string.Empty;

    /* 
    Editor Aesthetics
    */
    #region Editor Aesthetics
    ///Default 
    [ReadOnly]
    [Header ("Current Branding")]
    public string name = "None";

    [Header ("Default")]
    public bool showLogo;
    public bool showBadge;
    public Sprite logo;
    public Sprite badge;

    public string defaultURL = "http://";

    //Extras
    ///Splash Screen
    [Header ("Splash")]
    public bool showSplash;
    public Sprite splash;
    public Sprite splashBackground;
    public string splashURL = "http://";

    ///More Games
    [Header ("More Games")]
    public bool showMoreGames;
    public string moreGamesURL = "http://";

    ///Buttons
    [Header ("Buttons")]
    public bool showLinks = false; //Display "Ad"-only links?
    public bool clickableLinks = false; //Say to play store for exmaple

    ///Advertisement
    [Header ("Advertisement")]
    public bool showAdvertisement = false;
    public Sprite advertisement;
    public string advertisementURL = "http://";

    ///Leader Boards
    [Header ("Misc")]
    public bool useLeaderBoards = false;
    public bool allowSubmitScore = false; //Submit result or not

    ///
    [Header ("Sitelock")]
    public bool sitelock = false;
    /// <summary>
    /// Created here so the field is never null on new data.
    /// </summary>
    public SitelockData sitelockData = new SitelockData();

    ///
    public string smallPrint = "© 2016";
    #endregion

    #region Services
    [Header ("Services")]

    ///Analytics
    public bool analytics = true;

    ///Allow advertisements
    public bool advertisements = true;
    #endregion
}
