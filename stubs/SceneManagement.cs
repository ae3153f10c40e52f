// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): a load is carried
// out by Engine.Step at the end of the frame, and sceneLoaded lets the example build the scene.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		static int active;
		internal static AsyncOperation loading;

		public static event Action<Scene> sceneLoaded;

		public static Scene GetActiveScene ()
		{
			return new Scene { buildIndex = active };
		}

		public static void LoadScene (int sceneBuildIndex)
		{
			LoadSceneAsync (sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex)
		{
			loading = new AsyncOperation { sceneBuildIndex = sceneBuildIndex };
			return loading;
		}

		internal static void Activate (AsyncOperation operation)
		{
			active = operation.sceneBuildIndex;
			operation.progress = 1;
			operation.isDone = true;
			sceneLoaded?.Invoke (GetActiveScene ());
		}
	}
}
