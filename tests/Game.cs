using UnityEngine;
using Xunit;

/// <summary>
/// Starts scene "game" as the example does and types its commands.
/// </summary>
static class Game {
	public static GameManager gm => GameManager.Instance;
	public static PlayerController plc => PlayerController.Instance;

	public static void Start (params (string key, int value)[] prefs) {
		PlayerPrefs.DeleteAll();
		foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
		GameScene.Register();
		Application.LoadLevel("game");
		Scene.Frame();
	}

	/// <summary>
	/// Commands as typed, comma-separated.
	/// </summary>
	public static void Do (string commands) {
		foreach (string c in commands.Split(',')) Assert.True(Program.Do(c.Trim().Split(' ')));
	}

	/// <summary>
	/// Puts a prefab down as SpawnBot does, z units ahead of the start.
	/// </summary>
	public static GameObject Put (string name, float z) {
		GameObject g = (GameObject)Object.Instantiate(Resources.Load(name), new Vector3(0, 0, z), Quaternion.identity);
		g.transform.SetParent(GameObject.Find("_Bots").transform);
		g.name = name;
		return g;
	}
}
