/// <summary>
/// This is the custom class for UnitySDK of LeadBolt ads analytics. It initialized the SDK with ad id and then reaches the LB server.
/// Then is also registes the callback for caching of interstitial and if cached then it loads it in the game.
/// </summary>

using UnityEngine;

public class Leadbolt {
	
	//Calls the initializeAppTracker function to initialize the AppTracker SDK.
	private Leadbolt() {
		// Only Instance can construct this, so the SDK is always initialized before startSession
		// runs.
		AppTrackerUnitySDK.AppTrackerAndroid.initializeAppTracker();
	}
	
	private static Leadbolt _instance = null;
	
	public static Leadbolt Instance {
		get {
			if (_instance == null) {
				_instance = new Leadbolt();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// End user should call this function at the very beginning of your app to marks the start of the session. 
	/// Requires the app-specific token as argument.
	/// </summary>
	/// <param name="apptrackerId">Apptracker identifier.</param>
	public void startSession(string apptrackerId) {
		AppTrackerUnitySDK.AppTrackerAndroid.startSession(apptrackerId);
		// Each startSession call adds another handler. AdNetwork calls it once.
		AppTrackerUnitySDK.AppTrackerAndroid.onModuleCachedEvent += ModuleCachedHandler;
	}
	
	/// <summary>
	/// This function loads the ad asset (inapp) into the cache.
	/// </summary>
	public void requestAd() {
		// The "inapp" placement must match the one loaded in ModuleCachedHandler.
		AppTrackerUnitySDK.AppTrackerAndroid.loadModuleToCache("inapp");
	}
	
	/// <summary>
	/// This function is called when the interstitial asset has been cached and displays the interstitial.
	/// </summary>
	/// <param name="message">Message containing information whether asset was cahhed or error message.</param>
	public void ModuleCachedHandler(string message) {
		Debug.Log ("ModuleCache: " + message);
		// The message is only logged. The module is loaded whatever the message says.
		AppTrackerUnitySDK.AppTrackerAndroid.loadModule("inapp");
	}
}
