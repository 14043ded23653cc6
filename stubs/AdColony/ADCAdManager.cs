// Stand-in for the AdColony plug-in's manager: configured zones always have a video, which plays and counts as watched.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the zones InitActionAdColony hands it and plays their videos.
/// </summary>
public class ADCAdManager : MonoBehaviour
{
	private static ADCAdManager         m_instance;
	private Dictionary<string, string>  m_zoneKeysToIDs = new Dictionary<string, string>();
	private Action<bool>                m_onVideoFinished;

	public static ADCAdManager Instance
	{
		get { return m_instance; }
	}

	private void Awake()
	{
		m_instance = this;
	}

	internal void AddZone(string _zoneKey, string _zoneID)
	{
		m_zoneKeysToIDs[_zoneKey] = _zoneID;
	}

	public static bool IsVideoAvailableByZoneKey(string _zoneKey)
	{
		return m_instance.m_zoneKeysToIDs.ContainsKey(_zoneKey);
	}

	public static void AddOnVideoFinishedMethod(Action<bool> _method)
	{
		m_instance.m_onVideoFinished += _method;
	}

	public static void RemoveOnVideoFinishedMethod(Action<bool> _method)
	{
		m_instance.m_onVideoFinished -= _method;
	}

	/// <summary>
	/// Plays the zone's video and tells the finished methods it was watched.
	/// </summary>
	public static void ShowVideoAdByZoneKey(string _zoneKey, bool _offerV4VCBeforePlay, bool _showPopUpAfter)
	{
		if(IsVideoAvailableByZoneKey(_zoneKey))
		{
			Debug.Log("AdColony: playing video in zone " + m_instance.m_zoneKeysToIDs[_zoneKey]);
			m_instance.m_onVideoFinished?.Invoke(true);
		}
	}
}
