using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The start does the engine's part: it loads "MainMenu", reads one command a line (a key held for
/// one frame, an axis value, "wait SECONDS" or "click PATH") and prints the screen after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.LoadScene("MainMenu");
		Engine.Frame();
		Console.WriteLine(Screen());
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line.Trim()) ? Screen() : "Unknown command: " + line);
		PlayerPrefs.Save();
	}

	/// <summary>"wait 2.5" runs frames for that long, "Horizontal 1" sets an axis, a KeyCode name or number is held for one frame.</summary>
	static bool Command(string line)
	{
		if (line.StartsWith("click "))
			return Click(line.Substring(6));
		int space = line.LastIndexOf(' ');
		float number = 0;
		bool numeric = space > 0 && float.TryParse(line.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		if (numeric && line.StartsWith("wait "))
			Engine.Run(number);
		else if (numeric)
			Engine.SetAxis(line.Substring(0, space), number);
		else if (line.Length > 0 && Enum.TryParse(line, true, out KeyCode key))
			Engine.Press(key);
		else
			return false;
		return true;
	}

	/// <summary>A click on an active object runs its enabled Button's onClick, then a frame; elsewhere it is unknown.</summary>
	static bool Click(string path)
	{
		Button button = Engine.Hierarchy().Where(g => g.activeInHierarchy && Path(g) == path)
			.Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled);
		if (button == null)
			return false;
		button.onClick.Invoke();
		Engine.Frame();
		return true;
	}

	/// <summary>The scene, GameUIManager's currentUI, the selected object, then every active Text and Toggle in hierarchy order.</summary>
	public static string Screen()
	{
		GameObject selected = EventSystem.current ? EventSystem.current.currentSelectedGameObject : null;
		var lines = new List<string>
		{
			"== " + Engine.SceneName + " | ui: " + (GameUIManager.Instance ? GameUIManager.Instance.currentUI.ToString() : "-") +
			" | selected: " + (selected ? Path(selected) : "-")
		};
		foreach (GameObject g in Engine.Hierarchy().Where(g => g.activeInHierarchy))
			if (g.GetComponent<Text>() is Text text)
				lines.Add(Path(g) + ": " + text.text);
			else if (g.GetComponent<Toggle>() is Toggle toggle)
				lines.Add(Path(g) + ": " + (toggle.isOn ? "on" : "off"));
		return string.Join(Environment.NewLine, lines);
	}

	public static string Path(GameObject g) => g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
}
