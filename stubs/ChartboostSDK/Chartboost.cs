// A plain stand-in for the Chartboost ad service, not the SDK: it shows no ad and prints one line
// saying what was asked of it.
namespace ChartboostSDK
{
	public static class CBLocation
	{
		public const string Default = "Default";
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(string location) { System.Console.WriteLine("Chartboost: cache interstitial at " + location); }
		public static void showInterstitial(string location) { System.Console.WriteLine("Chartboost: show interstitial at " + location); }
	}
}
