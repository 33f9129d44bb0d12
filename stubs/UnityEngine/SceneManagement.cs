// A plain stand-in for the Unity engine's scene loading, written from the calls in src/: a load
// takes effect at the end of the frame, and the host builds the new scene on sceneLoaded.
using System;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		static Scene active;
		static string pending;

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene () { return active; }

		public static void LoadScene (string sceneName) { pending = sceneName; }

		internal static void LoadPending ()
		{
			if (pending == null) return;
			string sceneName = pending;
			pending = null;
			foreach (GameObject g in Engine.objects.ToArray ())
				if (g.transform.parent == null && !g.IsPrefab && !g.keptOnLoad) Engine.DestroyNow (g);
			active = new Scene { name = sceneName };
			sceneLoaded?.Invoke (active, LoadSceneMode.Single);
		}

		internal static void Reset ()
		{
			active = new Scene { name = "" };
			pending = null;
			sceneLoaded = null;
		}
	}
}
