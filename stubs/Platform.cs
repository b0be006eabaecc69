// Stand-ins for the native share sheet and the ad service: they print what they would do.
using System;
using UnityEngine;

public static class ExtendPlugin {
	public static void ShowShareView(int score) {
		Console.WriteLine("[share] My best score is " + score + "!");
	}
}

public class AdmobHandler : MonoBehaviour {
	public void RequestInterstitial() {
		Console.WriteLine("[ads] interstitial requested; no ad is shown");
	}
}
