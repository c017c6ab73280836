using System.Collections.Generic;
using manager;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Kept across scenes. Runs on the main thread the work that other threads hand it (the server's
/// answers), and quits or restarts the game.
/// </summary>
[RequireComponent(typeof(LocalizationManager))]
public class GlobalScene : MonoBehaviour
{
	public delegate void Runnable();

	public static GlobalScene instance;

	private readonly List<Runnable> runnables = new List<Runnable>();

	private void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	private void Update()
	{
		Runnable[] pending;
		lock (runnables)
		{
			pending = runnables.ToArray();
			runnables.Clear();
		}
		foreach (Runnable runnable in pending)
		{
			runnable();
		}
	}

	public void RunOnMainThread(Runnable runnable)
	{
		lock (runnables)
		{
			runnables.Add(runnable);
		}
	}

	public void CleareRunnables()
	{
		lock (runnables)
		{
			runnables.Clear();
		}
	}

	public void QuitApplication()
	{
		Application.Quit();
	}

	public static void RestartGame()
	{
		// The game's singletons start over with the scenes.
		DialogManager.ClearInstance();
		QuestsManager.ClearInstance();
		SoundManager.ClearInstance();
		PreferenceManager.ClearInstance();
		FoodDelivery.ClearInstance();
		CurrencyCollectorFactory.ClearInstance();
		LocalizationManager.instance.ClearTexts();
		SceneManager.LoadScene("LoadingScene");
	}
}
