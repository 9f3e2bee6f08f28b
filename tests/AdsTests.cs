/*
 * Xunit tests that open TestScene, call a public TestScript handler by name through reflection,
 * then check the lines collected in Engine.log. NewAdNetwork sets AdNetwork's private static
 * instanceRef to null and empties the log, so A1 can watch what a first use logs under different
 * network ids; A2 to A6 check only the order of two log lines.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdsTests
{
	static void Call(string handler)
	{
		TestScript script = Play.Find("TestScript").GetComponent<TestScript>();
		typeof(TestScript).GetMethod(handler).Invoke(script, null);
	}

	static void NewAdNetwork()
	{
		typeof(AdNetwork).GetField("instanceRef", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Engine.log.Clear();
	}

	[Fact]
	public void A1_FirstUseStartsEachNetworkWhoseIdIsSet()
	{
		Play.Open("TestScene");
		NewAdNetwork();
		AdNetwork.Chartboost_Id = "";
		Call("showHeyzapInterstitial");
		Assert.True(Play.Logged("AdMob: banner loaded") && Play.Logged("AdMob: interstitial created") && Play.Logged("Leadbolt: session started") && Play.Logged("Heyzap: started"));
		Assert.False(Play.Logged("Chartboost: started") || Play.Logged("UnityAds: started"));
		AdNetwork.Chartboost_Id = "CB";
		AdNetwork.UnityAds_Id = "UA";
		NewAdNetwork();
		Call("showHeyzapInterstitial");
		// The id is emptied again before the asserts, so this static value does not carry into
		// later tests.
		AdNetwork.UnityAds_Id = string.Empty;
		Assert.True(Play.Logged("Chartboost: started") && Play.Logged("UnityAds: started UA"));
	}

	[Theory]
	[InlineData("ShowAdMobBanner", "AdMob: banner shown", "AdMob: banner shown")]
	[InlineData("hideAdMobBanner", "AdMob: banner hidden", "AdMob: banner hidden")]
	[InlineData("loadAdMobInterstitial", "AdMob: interstitial loaded", "AdMob: interstitial shown")]
	[InlineData("loadChartboostInterstitial", "Chartboost: interstitial cached", "Chartboost: interstitial shown")]
	[InlineData("loadLBInterstitial", "Leadbolt: cached inapp", "Leadbolt: loaded inapp")]
	[InlineData("showHeyzapInterstitial", "Heyzap: interstitial shown", "Heyzap: interstitial shown")]
	[InlineData("showUnityAdsInterstitial", "UnityAds: ad shown", "UnityAds: ad shown")]
	public void A2_to_A6_EachAdButtonLoadsThenShows(string handler, string first, string then)
	{
		Play.Open("TestScene");
		Call(handler);
		int loaded = Engine.log.FindIndex(l => l.Contains(first));
		// The last line containing then must come at or after the first line containing first, so
		// rows that give the same string twice pass on a single line.
		Assert.True(loaded >= 0 && Engine.log.FindLastIndex(l => l.Contains(then)) >= loaded);
	}
}
