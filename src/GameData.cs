using UnityEngine;
using lansaLor;

/// <summary>
/// Holds the missions set in the inspector; the other scripts read missions and levels through
/// Instance.
/// </summary>
public class GameData : MonoBehaviour
{
	public static GameData Instance;

	public Mission[] missions;

	void Awake()
	{
		Instance = this;
	}

	public Mission getSelectedMission(int mission)
	{
		return missions[mission];
	}

	public Level getSelectedLevel(int mission, int level)
	{
		return missions[mission].Levels[level];
	}
}
