using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Builds what a scene file would hold and runs frames; each test starts from a clear engine.</summary>
public abstract class Scene
{
	protected Scene () { EngineHost.Clear (); }

	/// <summary>A scene object, optionally tagged and under a parent.</summary>
	public static GameObject Make (string name, string tag = null, GameObject parent = null)
	{
		GameObject g = new GameObject (name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.SetParent (parent.transform);
		return g;
	}

	/// <summary>A scene object holding one new component.</summary>
	public static T Make<T> (string name, string tag = null, GameObject parent = null) where T : Component, new()
	{
		return Make (name, tag, parent).AddComponent<T> ();
	}

	/// <summary>A scene object that starts inactive.</summary>
	public static GameObject Hidden (string name, GameObject parent = null)
	{
		GameObject g = Make (name, null, parent);
		g.SetActive (false);
		return g;
	}

	/// <summary>A prefab: kept out of the scene, its scripts not woken.</summary>
	public static GameObject Prefab (string name, string tag = null)
	{
		GameObject g = new GameObject (name);
		EngineHost.MarkPrefab (g);
		if (tag != null) g.tag = tag;
		return g;
	}

	/// <summary>Runs frames of step seconds for the given time.</summary>
	public static void Run (float seconds, float step = 0.1f)
	{
		for (float t = 0; t < seconds - 1e-4f; t += step) EngineHost.RunFrame (step);
	}
}
