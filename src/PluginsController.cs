/*
 * Persistent singleton that puts the ad, leaderboard and Android alert and web-view plugins behind
 * static calls used by the menus. Awake keeps the first instance across level loads and destroys
 * later copies. It then initializes ChartBoostAndroid with the Android ID and signature, caches
 * the more-apps page, shows an interstitial for "onboot", and authenticates the local player
 * through GameCenterBinding. OnEnable subscribes to plugin events, so a finished more-apps page or
 * interstitial is cached again and alert clicks reach the stored callback.
 */
using UnityEngine;

public class PluginsController : MonoBehaviour {
	
	public static PluginsController instance;
	
	// EXTERNAL REFERENCES
	public string chartBoostAppID;
	public string chartBoostAppSignature;
	public string chartBoostAppID_android;
	public string chartBoostAppSignature_android;
	public string iTunesID;
	
	/// <summary>
	/// Holds only the latest ShowAlert handler, so an alert shown before the previous one is
	/// answered replaces it.
	/// </summary>
	public static System.Action<string> alertCallback;
	
	void Awake () {
		if(instance) {
			Destroy(gameObject);
			return;
		} else {
			DontDestroyOnLoad(gameObject);
			instance = this;
		}
		
		InitChartBoost ();
		InitLeaderBoards();
	}
	
	void OnEnable () {
		ChartBoostAndroidManager.didFinishMoreAppsEvent += CacheMoreApps;
		ChartBoostAndroidManager.didFinishInterstitialEvent += CacheAds;
		EtceteraAndroidManager.alertButtonClickedEvent += AlertClicked;
	}
	
	void OnDisable () {
		ChartBoostAndroidManager.didFinishMoreAppsEvent -= CacheMoreApps;
		ChartBoostAndroidManager.didFinishInterstitialEvent -= CacheAds;
		EtceteraAndroidManager.alertButtonClickedEvent -= AlertClicked;
	}
	
	void InitChartBoost () {
		ChartBoostAndroid.init(chartBoostAppID_android, chartBoostAppSignature_android);
		CacheMoreApps(string.Empty);
		ShowAds("onboot");
	}
	
	public static void ShowMoreGames () {
		ChartBoostAndroid.showMoreApps();
	}
	
	/// <summary>
	/// The string parameter lets this subscribe straight to didFinishMoreAppsEvent, and
	/// InitChartBoost calls it with an empty string.
	/// </summary>
	public static void CacheMoreApps (string e) {
		ChartBoostAndroid.cacheMoreApps();
	}
	
	public static void ShowAds (string location) {
		ChartBoostAndroid.showInterstitial (location);
	}
	
	/// <summary>
	/// Subscribed to didFinishInterstitialEvent, so the location that just finished is cached
	/// again.
	/// </summary>
	public static void CacheAds (string location) {
		ChartBoostAndroid.cacheInterstitial(location);
	}
	
	void InitLeaderBoards () {
		GameCenterBinding.authenticateLocalPlayer();
	}
	
	public static void ShowLeaderboards () {
		GameCenterBinding.showLeaderboards();
	}
	
	public static void ShowAchievements () {
		GameCenterBinding.showAchievements();
	}
	
	public static void ReportScore (long score, string leaderboardID) {
		GameCenterBinding.reportScore(score, leaderboardID);
	}
	
	public static void ShowWebPage (string url) {
		EtceteraAndroid.showWebView(url);
	}
	
	public static void ShowAlert (string title, string message, string positiveButton, string negativeButton, System.Action<string> alertButtonClickedEvent) {
		alertCallback = alertButtonClickedEvent;
		EtceteraAndroid.showAlert (title, message, positiveButton, negativeButton);
	}
	
	public static void ShowAlert (string title, string message, string button, System.Action<string> alertButtonClickedEvent) {
		alertCallback = alertButtonClickedEvent;
		EtceteraAndroid.showAlert (title, message, button);
	}
	
	public void AlertClicked (string label) {
		if(alertCallback != null) alertCallback(label);
	}
}
