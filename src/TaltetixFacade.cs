using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Lazy singleton over the native Taltetix SDK class. If setup throws, as it does off a device,
/// _sdk stays null and the ad and store calls only log.
/// </summary>
public sealed class TaltetixFacade
{
	public static TaltetixFacade Instance
	{
		get
		{
			if (null == _instance)
			{
				_instance = new TaltetixFacade();
			}
			return _instance;
		}
	}

	private AndroidJavaClass _sdk;
	private static TaltetixFacade _instance = null;

	private TaltetixFacade()
	{
		try
		{
			// The listener object exists before native setup, so it can take the SDK's messages.
			TaltetixListener.Instance.enabled = true;

			_sdk = new AndroidJavaClass("com.taltetix.sdk.TaltetixSDK4Unity");
			using (AndroidJavaClass cls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject act = cls.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					_sdk.CallStatic("onCreate", act);
				}
			}
		}
		catch (Exception e)
		{
			Debug.LogWarning("TaltetixFacade: no native SDK, " + e.Message);
			_sdk = null;
		}
	}

	/// <summary>
	/// The rank address comes from the environment variable TALTETIX_RANK_URL; without it the rank
	/// stays uninitialized.
	/// </summary>
	public void Init()
	{
		TaltetixConf.appId = Global.APP_ID;
		TaltetixConf.rank_api_url = Environment.GetEnvironmentVariable("TALTETIX_RANK_URL");
		TaltetixConf.hasInit = !string.IsNullOrEmpty(TaltetixConf.rank_api_url);
	}

	public void ShowAd(AD_MODE mode, AD_POS pos)
	{
		if (null != _sdk)
		{
			_sdk.CallStatic("showAd", (int)mode, (int)pos);
		}
		else
		{
			Debug.Log("TaltetixFacade: ShowAd " + mode + " " + pos);
		}
	}

	public void ShowMoreGame(bool flag)
	{
		if (null != _sdk)
		{
			_sdk.CallStatic("showMoreGame", flag);
		}
		else
		{
			Debug.Log("TaltetixFacade: ShowMoreGame");
		}
	}

	/// <summary>
	/// The SDK answers a granted reward with the native message onGetFreeGoldSuccess.
	/// </summary>
	public void ShowFreeCoin()
	{
		if (null != _sdk)
		{
			_sdk.CallStatic("showFreeCoin");
		}
		else
		{
			Debug.Log("TaltetixFacade: ShowFreeCoin");
		}
	}

	public void OnQuit()
	{
		Application.Quit();
	}

	public string GetCountryCode()
	{
		return RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}

	public string GetUniqueIdentifier()
	{
		return SystemInfo.deviceUniqueIdentifier;
	}
}
