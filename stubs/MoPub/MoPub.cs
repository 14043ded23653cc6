// Stand-in for the MoPub Android plug-in: interstitials load on the next frame and, once shown, are dismissed at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The plug-in's event object: raises the interstitial events and keeps the loaded ads. It lives on a
/// hidden GameObject, made on first use, so EngineLoop.Reset clears its state and its subscribers.
/// </summary>
public class MoPubAndroidManager : MonoBehaviour
{
	private static MoPubAndroidManager  m_instance;
	private event Action                m_loaded, m_failed, m_dismissed;
	private HashSet<string>             m_loadedAdUnitIDs = new HashSet<string>();

	internal static MoPubAndroidManager Instance
	{
		get
		{
			if(m_instance == null)
			{
				var go = new GameObject("_MoPubAndroidManager");
				DontDestroyOnLoad(go);
				m_instance = go.AddComponent<MoPubAndroidManager>();
			}
			return m_instance;
		}
	}

	public static event Action onInterstitialLoadedEvent { add { Instance.m_loaded += value; } remove { Instance.m_loaded -= value; } }
	public static event Action onInterstitialFailedEvent { add { Instance.m_failed += value; } remove { Instance.m_failed -= value; } }
	public static event Action onInterstitialDismissedEvent { add { Instance.m_dismissed += value; } remove { Instance.m_dismissed -= value; } }

	/// <summary>
	/// Answers a request on the next frame: loaded for an ad unit ID, failed for an empty one.
	/// </summary>
	internal IEnumerator Load(string _adUnitID)
	{
		yield return null;
		if(string.IsNullOrEmpty(_adUnitID))
		{
			m_failed?.Invoke();
		}
		else
		{
			m_loadedAdUnitIDs.Add(_adUnitID);
			m_loaded?.Invoke();
		}
	}

	internal bool IsLoaded(string _adUnitID)
	{
		return m_loadedAdUnitIDs.Contains(_adUnitID);
	}

	/// <summary>
	/// A loaded ad shows and is dismissed; it has to be requested again before it can show again.
	/// </summary>
	internal void Show(string _adUnitID)
	{
		if(m_loadedAdUnitIDs.Remove(_adUnitID))
		{
			Debug.Log("MoPub: showing interstitial " + _adUnitID);
			m_dismissed?.Invoke();
		}
	}
}

/// <summary>
/// The plug-in's calls.
/// </summary>
public static class MoPubHelper
{
	public static void RequestInterstitialWithKeywords(string _adUnitID, string _keywords)
	{
		Debug.Log("MoPub: requesting interstitial " + _adUnitID + " with keywords " + _keywords);
		MoPubAndroidManager.Instance.StartCoroutine(MoPubAndroidManager.Instance.Load(_adUnitID));
	}

	public static bool IsInterstitalAdReady(string _adUnitID)
	{
		return MoPubAndroidManager.Instance.IsLoaded(_adUnitID);
	}

	public static void ShowInterstitial(string _adUnitID)
	{
		MoPubAndroidManager.Instance.Show(_adUnitID);
	}

	public static void ReportApplicationOpen(string _appID)
	{
		Debug.Log("MoPub: application open reported for " + _appID);
	}
}
