using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from the scenes that start/ builds, with PlayerPrefs cleared in memory and never
/// saved, and drives it as the start does: keys held for a frame, axes, frames run. A script that
/// throws fails the test.
/// </summary>
public abstract class Play : IDisposable
{
	protected const KeyCode OK = (KeyCode)10;

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Engine.Errors.Clear();
		Engine.QuitRequested = false;
		Time.timeScale = 1f;
		foreach (string axis in new[] { "Horizontal", "Vertical", "Mouse X" })
			Engine.SetAxis(axis, 0);
		Scenes.Register();
	}

	public void Dispose() => Assert.Empty(Engine.Errors);

	/// <summary>Saved progress, then the scene and its first frame.</summary>
	protected static void Load(string scene, int totalLevels = 1, int selectedLevel = 0)
	{
		PlayerPrefs.SetInt("TotalLevels", totalLevels);
		PlayerPrefs.SetInt("SelectedLevel", selectedLevel);
		Engine.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Key(KeyCode key, int times = 1)
	{
		for (int i = 0; i < times; i++)
			Engine.Press(key);
	}

	protected static void Wait(double seconds) => Engine.Run(seconds);

	protected static GameObject Find(string path)
	{
		string[] parts = path.Split('/', 2);
		GameObject root = Engine.Hierarchy().FirstOrDefault(g => g.name == parts[0] && g.transform.parent == null);
		return parts.Length == 1 ? root : root?.transform.Find(parts[1])?.gameObject;
	}

	protected static string Text(string path) => Find(path).GetComponent<Text>().text;
	protected static string Selected => Program.Path(EventSystem.current.currentSelectedGameObject);
	protected static UIType UI => GameUIManager.Instance.currentUI;
	protected static T Get<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	/// <summary>Waits for auto-aim to lock on, then presses OK.</summary>
	protected static void Shoot()
	{
		for (int i = 0; i < 500 && !AuxiliaryTargeting.Instance.isLookAt; i++)
			Engine.Frame();
		Key(OK);
	}

	/// <summary>The first level opens on its tutorial: three presses of OK start the play.</summary>
	protected static void PastTutorial()
	{
		Load("AztekGame");
		Key(OK, 3);
	}

	protected static bool Facing(Transform t, Transform target) =>
		Vector3.Dot(t.forward, (target.position - t.position).normalized) > 0.999f;
}
