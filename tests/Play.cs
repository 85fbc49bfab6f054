// What every test starts from: a fresh player, empty saved preferences and the example's scenes.
using System;
using System.IO;
using UnityEngine;
using Random = UnityEngine.Random;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play {
	/// <summary>Starts the named scene as the example does, and runs its first frame.</summary>
	public static void Start(string scene, int seed = 1) {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Random.InitState(seed);
		Host.RegisterScenes();
		Engine.Load(scene);
		Engine.Frame();
	}

	public static T Get<T>(string objectName) => GameObject.Find(objectName).GetComponent<T>();

	/// <summary>What the action prints.</summary>
	public static string Output(Action action) {
		TextWriter old = Console.Out;
		StringWriter text = new StringWriter();
		Console.SetOut(text);
		try { action(); } finally { Console.SetOut(old); }
		return text.ToString();
	}
}
