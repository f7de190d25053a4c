// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement). A load takes
// effect at the end of the frame: every object not kept by DontDestroyOnLoad is destroyed and
// sceneLoaded is raised, so that the host builds the scene as its scene file would.
using System;
using UnityEngine.Events;

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;
		/// <summary>Stops at 0.9 while allowSceneActivation is false.</summary>
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; private set; }
		public int buildIndex { get; private set; }
		public Scene(string name, int buildIndex) : this() { this.name = name; this.buildIndex = buildIndex; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene("", -1);
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return active; }
		public static Scene GetSceneByName(string name) { return new Scene(name, Array.IndexOf(Engine.SceneNames, name)); }

		public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
		public static void LoadScene(string sceneName)
		{
			int index = Array.IndexOf(Engine.SceneNames, sceneName);
			if (index < 0) Debug.Log("Scene '" + sceneName + "' is not in the build order");
			else LoadScene(index);
		}

		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			AsyncOperation op = new AsyncOperation { sceneIndex = sceneBuildIndex };
			Engine.loading.Add(op);
			return op;
		}

		internal static void Loaded(Scene scene)
		{
			active = scene;
			if (sceneLoaded != null) sceneLoaded(scene, LoadSceneMode.Single);
		}

		internal static void Clear()
		{
			active = new Scene("", -1);
			sceneLoaded = null;
		}
	}
}
