/*
 * Pulls the global Branding assets onto a UI element as it wakes. The key is the object's name
 * unless useKey is set, and it picks which sprite, visibility flag or text goes onto the Image or
 * Text on the same object. Keys with aliases share one branch: Logo and BrandingButton set the
 * logo, Badge and BrandingBadge set the badge. The Show keys only toggle visibility. A key that
 * matches no case leaves the component unchanged.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class XBranding : MonoBehaviour
{
    public bool useKey = false;
    public string Key = "None";

    static Dictionary<string, int> keyCounts = new Dictionary<string, int>(0);

    // Use this for initialization
    void Awake()
    {
        // GetKey has to run before LoadKey so that an object's name can serve as its key.
        GetKey();
        LoadKey();
    }

    // Use this for initialization
    void Start()
    {

    }

    public void GetKey()
    {
        if (!useKey)
            Key = gameObject.name;
    }

    public void LoadKey()
    {
        Debug.Log("[XBranding] " + gameObject.name + ", Branding.branding found: " + Branding.name + ", with logo: " + Branding.logo);

        switch (Key)
        {
            case "Splash":
                GetComponent<Image>().sprite = Branding.splash;
                // Only the splash is resized to its sprite's pixel size; other images keep their
                // layout size.
                GetComponent<Image>().SetNativeSize();
                break;

            case "SplashBackground":
                GetComponent<Image>().sprite = Branding.splashBackground;
                break;

            case "Logo":
            case "BrandingButton":
                GetComponent<Image>().sprite = Branding.logo;
                GetComponent<Image>().enabled = Branding.showLogo;
                // BrandingButton uses the logo sprite but is shown by showLinks, overwriting the
                // showLogo setting just written.
                if (Key == "BrandingButton") GetComponent<Image>().enabled = Branding.showLinks;
                break;

            case "Badge":
            case "BrandingBadge":
                GetComponent<Image>().sprite = Branding.badge;
                GetComponent<Image>().enabled = Branding.showBadge;
                break;

            case "ShowBadge":
                // Only visibility changes; the sprite already set on the Image is kept.
                GetComponent<Image>().enabled = Branding.showBadge;
                break;

            case "Advertisement":
                GetComponent<Image>().sprite = Branding.advertisement;
                GetComponent<Image>().enabled = Branding.showAdvertisement;
                break;

            case "ShowAdvertisement":
                GetComponent<Image>().enabled = Branding.showAdvertisement;
                break;

            case "SmallPrint":
                GetComponent<Text>().text = Branding.smallPrint;
                break;
        }
    }
}
