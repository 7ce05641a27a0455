using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game: no objects, fresh data singletons and an empty save folder.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly string saveFolder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest()
	{
		Engine.Quit();
		Engine.Errors.Clear();
		Application.persistentDataPath = saveFolder;
		ResetData();
	}

	/// <summary>Fails a test whose game threw from any message.</summary>
	public void Dispose()
	{
		Engine.Quit();
		Directory.Delete(saveFolder, true);
		Assert.Empty(Engine.Errors);
	}

	/// <summary>Forgets the data singletons, as a new start of the game does; the save folder stays.</summary>
	protected static void ResetData()
	{
		SetStatic(typeof(GameManager), "_instance");
		SetStatic(typeof(InventoryManager), "instance");
		SetStatic(typeof(StatisticsManager), "instance");
		SetStatic(typeof(StoreController), "instance");
	}

	static void SetStatic(Type type, string field)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
	}

	/// <summary>The data start-up ManagersController does.</summary>
	protected static void InitData()
	{
		GameManager.Instance.initilaize();
		InventoryManager.Instance.initilaize();
		StatisticsManager.Instance.initilaizeItems();
	}

	protected static string SaveFile(string name)
	{
		return Path.Combine(Application.persistentDataPath, name);
	}

	/// <summary>What the game logged to standard error while action ran.</summary>
	protected static string Logged(Action action)
	{
		TextWriter error = Console.Error;
		StringWriter log = new StringWriter();
		Console.SetError(log);
		try { action(); }
		finally { Console.SetError(error); }
		return log.ToString();
	}

	protected static bool OnScreen(string text)
	{
		return Engine.Screen().Contains(text);
	}

	/// <summary>Waits until text is on screen, for up to seconds.</summary>
	protected static bool WaitFor(string text, float seconds = 3)
	{
		for (int i = 0; i < seconds / 0.02f; i++)
		{
			if (OnScreen(text)) return true;
			Engine.Step();
		}
		return OnScreen(text);
	}

	/// <summary>GameScene loaded with a fixed seed, past the splash, at the main menu.</summary>
	protected static void StartGame(int seed = 7)
	{
		UnityEngine.Random.InitState(seed);
		GameScene.Register();
		Engine.LoadScene(GameScene.Name);
		Assert.True(WaitFor("[Play]"));
	}

	protected static void Play()
	{
		Assert.True(Engine.Click("Play"));
	}
}
