/*
 * Runs MoveToGameScene alone: Menu is not active after one second but is after 1.1, and the
 * LoadingScreen object is then gone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests : GameTest
{
	[Fact]
	public void LoadingScreenLoadsSceneOneAfterTheWaitOnceProgressReachesNinetyPercent()
	{
		Engine.SceneNames = new[] { "Loading", "Menu" };
		Host.Add<MoveToGameScene>("LoadingScreen");
		Engine.Run(1f);
		Assert.Equal("", SceneManager.GetActiveScene().name);

		Engine.Run(0.1f);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.Null(GameObject.Find("LoadingScreen"));
	}
}
