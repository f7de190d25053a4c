using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

// The game's static state outlives a scene, as in Unity: no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine, with the game's static state as at launch.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
		UnityEngine.Random.InitState(7);
		UnityEngine.Purchasing.UnityPurchasing.PaymentsAccepted = false;
		CommonManager.orderCreated = CommonManager.orderCreated1 = false;
		CommonManager.isDoorOpened = CommonManager.isDoorOpened1 = false;
	}

	public void Dispose() { Engine.Reset(); }

	/// <summary>Loads the scene, the host building it as its scene file would, and starts it.</summary>
	protected static void Load(string scene, Action build)
	{
		UnityAction<Scene, LoadSceneMode> handler = (s, m) => build();
		Engine.SceneNames = new[] { scene };
		SceneManager.sceneLoaded += handler;
		SceneManager.LoadScene(scene);
		Engine.Frame();
		SceneManager.sceneLoaded -= handler;
		Engine.Frame();
	}
}
