// A plain stand-in for the ads: each call logs which ad was asked for; it shows no ad and grants
// no reward.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		TopLeft,
		BottomRight
	}
}

public class _ads_manager
{
	public static readonly _ads_manager Instance = new _ads_manager();

	public void _show_admob_Banner(AdPosition position) { Engine.Log("ad: banner " + position); }
	public void _show_admob_Banner_according_deviceSize(AdPosition position) { Engine.Log("ad: device-size banner " + position); }
	public void _level_complete_ads() { Engine.Log("ad: level complete"); }
	public void _level_pause_ads() { Engine.Log("ad: level pause"); }
	public void _level_fail_ads() { Engine.Log("ad: level fail"); }
	public void _show_rewarded_unity_admob(bool revive) { Engine.Log("ad: rewarded " + revive); }
}
