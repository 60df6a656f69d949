/*
 * Decides whether a WebGL build is running on a host outside the branding's allowed list. IsLocked
 * extracts the host name from the page URL and checks it against SitelockData.allowedDomains. It
 * also caches the branding's data in Sitelock.data.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class SitelockData
{
	public bool showLockScreen = false;
	public List<string> allowedDomains = new List<string>();
	public bool redirect = true;
	public string redirectURL = "http://";
	public string lockScreenPanel = "RedirectScreen";
}

public static class Sitelock
{
    public static SitelockData data;     
        
    public static bool IsLocked()
    {
	    Debug.Log("[Sitelock] IsLocked().AbsoluteURL is " + Application.absoluteURL);
	    
	    //There's no point in locking in Editor and for Releases not webplayer
	    if(Application.platform != RuntimePlatform.WebGLPlayer || Application.isEditor)
	    {
		    return false;
	    }

	    SitelockData sitelockData = Branding.sitelockData;
	    if(sitelockData == null && Application.isEditor)
	    {
		    Debug.Log("[Sitelock] IsLocked(). We're in Editor but couldn't find any SitelockData with the current branding. Branding was " + Branding.name);	
		    return false;
	    }
	    
	    data = sitelockData;
       
        //Get the whole url, e.g., http://render.exitgames.com/Demos/Download/Lobby.html
        string absoluteURL = Application.absoluteURL;

	    if(absoluteURL.StartsWith("file://"))
	    {
		    Debug.Log("[Sitelock] IsLocked(). We're running the game locally. Sitelock is false.");
		    return false;
	    }
	    
        string domain = absoluteURL;
        
        int startIndex = domain.IndexOf("//",0,8);
        if (startIndex >= 0)
            domain = domain.Substring(startIndex+2);
        
        int index = domain.IndexOf("/");
        if (index >= 0)
            domain = domain.Substring(0,index);

        domain = domain.ToLower();

	    //__Note: We only return true if do not contain any string.
	    foreach(string allowed in sitelockData.allowedDomains)
	    {
		    // This is a suffix match, so an allowed "b.com" also admits "a.b.com". The host is
		    // lowercased but the entries are not, and an empty list locks every page.
		    if(domain.EndsWith(allowed))
		    {
			    return false;
		    }	        
	    }
	    
		return true;
	}
}
