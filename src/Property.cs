/*
 * Holds app-wide settings. The static constructor runs init after the field initializers, so with
 * release true the save version becomes "9999", debug logging turns off and ApiUrl switches to the
 * production address.
 */
using UnityEngine;

public static class Property {
	public static string BundleIdentifier = "com.example.goprincess";
	public static string DEVELOPMENT_API_URL = "http://stg.api.example/";
	public static string PRODUCTION_API_URL = "http://api.example/";
	public static string SAVE_VERSION = "10011";
	public static bool release = true;
	public static bool debugLog = true;
	
	public static Vector3 screen = new Vector3(480f,800f,0f);
	
	public static string ApiUrl = DEVELOPMENT_API_URL;
	
	public static bool WebviewDisable = false;
        
    
    static Property(){
		init();
	}
	
	public static string SaveVersion()
	{
		// With release set, this returns "9999_".
		return SAVE_VERSION + "_";
	}
	  
	public static void init()
	{
		if(release)
		{
			SAVE_VERSION = "9999";
			debugLog = false;
            ApiUrl = PRODUCTION_API_URL;
            WebviewDisable = false;
		}
	}
}
