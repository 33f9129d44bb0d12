// A plain stand-in for the Unity engine: the host part. What the engine does outside any script,
// and what a scene file would hold, is done by the caller through this class: it builds objects,
// adds the scripts, sets their fields as the Inspector would, then runs frames.
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo ("Tests")]

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Runs one frame of the given seconds (scaled by Time.timeScale).</summary>
		public static void RunFrame (float seconds)
		{
			Engine.RunFrame (seconds);
		}

		/// <summary>Keeps an object and its children out of the scene: not found, not updated, only copied.
		/// Mark it before adding scripts and they are not woken either.</summary>
		public static void MarkPrefab (GameObject prefab)
		{
			prefab.transform.root.gameObject.prefab = true;
		}

		/// <summary>Clears the scene, the prefabs, PlayerPrefs, time, input and what was recorded.</summary>
		public static void Clear ()
		{
			Engine.Clear ();
			SceneManager.Reset ();
			PlayerPrefs.DeleteAll ();
			Time.time = 0;
			Time.deltaTime = 0;
			Time.timeScale = 1;
			Input.Clear ();
			AudioListener.pause = false;
			Application.openedUrls.Clear ();
			Application.quitRequested = false;
		}

		/// <summary>The input that the next frame sees.</summary>
		public static void SetInput (bool mouseDown = false, KeyCode key = KeyCode.None, params Vector2[] touches)
		{
			if (mouseDown) Input.mouseButtonsDown.Add (0);
			if (key != KeyCode.None) Input.keysDown.Add (key);
			foreach (Vector2 position in touches) Input.touches.Add (new Touch { position = position, phase = TouchPhase.Began });
		}

		/// <summary>The state that GetCurrentAnimatorStateInfo(0) reports.</summary>
		public static void SetAnimatorState (Animator animator, string state)
		{
			animator.state = state;
		}
	}
}
