// Stand-in for the ad service's Android plug-in (ChartBoostAndroid and its manager), a service
// these machines can't reach: each call prints what it would show or cache, and a More Apps page
// or an interstitial that is shown is closed at once, as a person would close it, raising its
// didFinish event.
using System;

public static class ChartBoostAndroid {
	
	public static void init (string appId, string appSignature) {
		Console.WriteLine("ads: init " + appId + " " + appSignature);
	}
	
	public static void cacheMoreApps () {
		Console.WriteLine("ads: More Apps cached");
	}
	
	public static void showMoreApps () {
		Console.WriteLine("ads: More Apps shown and closed");
		if(ChartBoostAndroidManager.didFinishMoreAppsEvent != null) ChartBoostAndroidManager.didFinishMoreAppsEvent(string.Empty);
	}
	
	public static void showInterstitial (string location) {
		Console.WriteLine("ads: interstitial " + location + " shown and closed");
		if(ChartBoostAndroidManager.didFinishInterstitialEvent != null) ChartBoostAndroidManager.didFinishInterstitialEvent(location);
	}
	
	public static void cacheInterstitial (string location) {
		Console.WriteLine("ads: interstitial " + location + " cached");
	}
}

public static class ChartBoostAndroidManager {
	public static Action<string> didFinishMoreAppsEvent;
	public static Action<string> didFinishInterstitialEvent;
}
