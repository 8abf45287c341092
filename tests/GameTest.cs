using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean state on the example's scenes, with the console captured.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Host.Reset();
		PlayerPrefs.DeleteAll();
		Scenes.Register();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.Empty(Host.Errors);
	}

	protected string Output => output.ToString();
	protected static string Scene => SceneManager.GetActiveScene().name;
	protected static GameObject Car => GameObject.FindGameObjectWithTag("Player");

	protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

	protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

	protected static void Load(string scene, int frames = 1)
	{
		Host.Load(scene);
		Host.Frames(frames);
	}

	/// <summary>Init first, so that an AdsManager is there, with its start delay over.</summary>
	protected static AdsManager WithAds(string scene)
	{
		Load("Init");
		AdsManager.Instance.timeToShowAdsDelay = 0;
		Load(scene);
		return AdsManager.Instance;
	}
}
