// Stand-in for Unity Ads (UnityEngine.Advertisements): it shows no ad, it only says that one was shown.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static void Show (){
			Console.WriteLine("(an ad was shown)");
		}
	}
}
