// Stand-in for the ad SDK (ChartboostSDK.Chartboost), not the ad service: caching is silent, and a
// cached interstitial is shown by printing its location.
using System;

namespace ChartboostSDK {

	public enum CBLocation {
		Default
	}

	public static class Chartboost {
		static bool cached;

		public static void cacheInterstitial(CBLocation location){
			cached = true;
		}

		public static void showInterstitial(CBLocation location){
			if(!cached) return;
			cached = false;
			Console.WriteLine("ad interstitial " + location);
		}
	}
}
