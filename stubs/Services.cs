// Stand-ins for outside services and add-ons that the scripts call: Everyplay (replay recording),
// the ad service, analytics, PlayMaker state machines, the EnergyBar health bar and PlayerPrefsX.
// None reaches a network; each keeps its state and prints what it is asked to do.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay {
	public static bool isRecording, isPaused;
	public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();

	public static bool IsRecordingSupported() => true;
	public static void StartRecording() { isRecording = true; isPaused = false; Console.WriteLine("Everyplay: recording"); }
	public static void StopRecording() { isRecording = false; Console.WriteLine("Everyplay: stopped recording"); }
	public static void PauseRecording() { isPaused = true; Console.WriteLine("Everyplay: paused recording"); }
	public static void ResumeRecording() { isPaused = false; Console.WriteLine("Everyplay: resumed recording"); }
	public static void SetMetadata(string key, object value) { metadata[key] = value; Console.WriteLine($"Everyplay: {key} = {value}"); }
	public static void PlayLastRecording() => Console.WriteLine("Everyplay: playing the last recording");
	public static void Show() => Console.WriteLine("Everyplay: shown");
}

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static string gameId;

		public static void Initialize(string appId, bool testMode) { gameId = appId; Console.WriteLine("Ads: initialised " + appId); }
		public static bool IsReady() => gameId != null;
		public static void Show() => Console.WriteLine("Ads: shown");
	}
}

namespace UnityEngine.Cloud.Analytics {
	public static class UnityAnalytics {
		public static string projectId;

		public static void StartSDK(string id) { projectId = id; Console.WriteLine("Analytics: started " + id); }
	}
}

public class PlayMakerFSM : MonoBehaviour {
	public string lastEvent;

	public void SendEvent(string eventName) => lastEvent = eventName;
}

public class EnergyBar : MonoBehaviour {
	public int valueCurrent = 100;
}

public static class PlayerPrefsX {
	/// <summary>The array kept under key: its length as key + ".Length" and each item as key + "." + index.</summary>
	public static string[] GetStringArray(string key) {
		string[] items = new string[PlayerPrefs.GetInt(key + ".Length")];
		for (int i = 0; i < items.Length; i++) items[i] = PlayerPrefs.GetString(key + "." + i);
		return items;
	}
}
