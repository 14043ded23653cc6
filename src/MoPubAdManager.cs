/*
 * Maps ad unit names to MoPub ad unit IDs and requests, checks and shows interstitials by name
 * through MoPubHelper, allowing one pending request at a time. Awake publishes the instance,
 * resets state and subscribes to MoPubAndroidManager's load, fail and dismiss events, and names
 * resolve only after SetAdUnitNamesToIDs has filled the table. The pending ID is set by LoadAdById
 * and cleared by the load or fail event. A dismiss callback given to ShowInterstitialAd runs on
 * the next dismiss event.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Disney.LaunchPadFramework;


public class MoPubAdManager : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so a later instance's Awake replaces an earlier one.
	/// </summary>
	protected static MoPubAdManager                m_instance;
	protected event Action         				   m_interstitialDidDismissEvent = null;
	
	protected Dictionary<string, string>           m_adUnitNamesToIDs;
	protected string                               m_interstitialAdUnitIDBeingRequested;
	
	public static MoPubAdManager Instance
	{
		get { return m_instance; }
	}

	public void Awake()
	{
		m_instance = this;
		
		m_interstitialDidDismissEvent = null;

		m_adUnitNamesToIDs = new Dictionary<string, string>();
		m_interstitialAdUnitIDBeingRequested = string.Empty;
		
		// The load and fail handlers clear the pending ID, which is what lets LoadAdById accept
		// the next request.
		MoPubAndroidManager.onInterstitialLoadedEvent += InterstitialDidLoadAdEvent;
		MoPubAndroidManager.onInterstitialFailedEvent += InterstitialDidFailToLoadAdEvent;
		MoPubAndroidManager.onInterstitialDismissedEvent += InterstitialDidDismissEvent;
	}

	public bool IsLoadingAd()
	{
		return !string.IsNullOrEmpty(m_interstitialAdUnitIDBeingRequested);
	}
	
	public void SetAdUnitNamesToIDs(IDictionary<string, object> adUnitNamesToIDs)
	{
		foreach(var ad in adUnitNamesToIDs)
		{
			// Add throws on a name that is already present, and ToString throws on a null value.
			m_adUnitNamesToIDs.Add(ad.Key, ad.Value.ToString());
		}
	}
	
	protected string GetAdUnitIDFor(string adUnitName)
	{
		var adUnitID = string.Empty;
		if(m_adUnitNamesToIDs.ContainsKey(adUnitName))
		{
			adUnitID = m_adUnitNamesToIDs[adUnitName];
		}
		return adUnitID;
	}

	public void RequestInterstitial(string adUnitName, string keywords)
	{
		var adUnitID = GetAdUnitIDFor(adUnitName);
		LoadAdById(adUnitID, keywords);
	}
	
	private void LoadAdById(string adUnitID, string keywords)
	{
		if (string.IsNullOrEmpty(m_interstitialAdUnitIDBeingRequested))
		{
			// An unknown name gives an empty ID here, so IsLoadingAd stays false while that
			// request is out.
			m_interstitialAdUnitIDBeingRequested = adUnitID;
			MoPubHelper.RequestInterstitialWithKeywords(adUnitID, keywords);
		}
		else
		{
			Debug.LogWarning("Interstitial ad " + m_interstitialAdUnitIDBeingRequested + " is already being requested.  Cannot request interstitial ad " + adUnitID + ".");
		}			
	}

	/// <summary>
	/// Check if an Ad is ready for an "ad unit name" (in inspector)
	/// </summary>
	public bool IsInterstitialAdReady(string adUnitName)
	{
		var isReady = false;
		
		var adUnitID = GetAdUnitIDFor(adUnitName);
		isReady = MoPubHelper.IsInterstitalAdReady(adUnitID);
		
		return isReady;
	}

	public void ShowInterstitialAd(string adUnitName)
	{
		var adUnitID = GetAdUnitIDFor(adUnitName);
		MoPubHelper.ShowInterstitial(adUnitID);
	}
	
	public void ShowInterstitialAd(string adUnitName, Action interstitialDidDismissEvent)
	{
		// A null callback keeps any callback stored earlier, and that callback then fires on the
		// next dismiss.
		if(interstitialDidDismissEvent != null)
		{
			m_interstitialDidDismissEvent = interstitialDidDismissEvent;
		}
		
		ShowInterstitialAd(adUnitName);
	}

	protected void InterstitialDidLoadAdEvent()
	{
		Debug.Log("Interstitial ad " + m_interstitialAdUnitIDBeingRequested + " is loaded.");
		m_interstitialAdUnitIDBeingRequested = string.Empty;
	}	
	
	protected void InterstitialDidFailToLoadAdEvent()
	{
		Debug.LogWarning("Interstitial ad " + m_interstitialAdUnitIDBeingRequested + " failed to load.");
		m_interstitialAdUnitIDBeingRequested = string.Empty;
	}	

	protected void InterstitialDidDismissEvent()
	{
		if(m_interstitialDidDismissEvent != null)
		{
			m_interstitialDidDismissEvent();
			// Cleared after the call, so each stored callback runs at most once.
			m_interstitialDidDismissEvent = null;
		}
	}
}
