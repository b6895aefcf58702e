using ChartboostSDK;

public static class Ads {

	// Shows the full-screen interstitial at the location that FillerBallSpawner.Start caches.
	public static void FullScreen(){
		Chartboost.showInterstitial(CBLocation.Default);
	}
}
