// The host's part of the engine: registers scene "game" and loads it, turns each typed command into the
// touch on the screen that it stands for, passes one frame (0.02 s) and prints what the screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	static GameManager gm => GameManager.Instance;
	static PlayerController plc => PlayerController.Instance;

	public static void Main () {
		GameScene.Register();
		// Loading builds the scene and wakes it; the first frame then runs Start before the first
		// screen is printed.
		Application.LoadLevel("game");
		Scene.Frame();
		Console.WriteLine(Screen());
		// Input ends at the end of the stream or at quit; prefs are saved only after the loop.
		for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
			string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			bool known;
			try {
				known = w.Length > 0 && Do(w);
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				known = false;
			}
			Console.WriteLine(known ? Screen() : "unknown command: " + line);
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A button that is hidden or not interactable does nothing.
	/// </summary>
	static void Press (string button, Action touch) {
		GameObject b = GameObject.Find(button);
		// Find matches the exact name among active objects only, and btnCd turns interactable off
		// while it cools down.
		if (b != null && b.GetComponent<Button>().interactable) touch();
	}

	public static bool Do (params string[] w) {
		// On the menu, every other command is taken as known but does nothing and passes no frame.
		if (GameObject.Find("GameManager") == null && w[0] != "game" && w[0] != "wait") return true;
		switch (w[0]) {
			case "joy": gm.SetJoy(new Vector2(float.Parse(w[1]), float.Parse(w[2]))); break;
			// The loop runs n - 1 frames and the frame after the switch makes n: wait 5 gives 4 +
			// 1, and wait 0 or 1 gives one.
			case "wait": for (int i = 1; i < int.Parse(w[1]); i++) Scene.Frame(); break;
			case "run": Press("btnRun", () => { plc.PlayerRun(); UnityEngine.Object.FindObjectOfType<btnCd>().StartCd(); }); break;
			case "heal": Press("btnHeal", plc.SpellHeal); break;
			case "attack": Press("btnAttack", plc.PlayerAttack); break;
			case "swipe": Press("btnSwipe", plc.SpellSwipe); break;
			case "back": Press("btnBack", plc.SpellBeckAttack); break;
			case "eat": Press("btnFood", plc.PlayerFood); break;
			case "jump": Press("btnJump", plc.PlayerJump); break;
			case "fly": Press("btnFly", plc.Fly); break;
			case "ground": Press("btnGround", plc.Ground); break;
			case "tutor": Press("btnTutor", () => { gm.SaveTutor(); gm.totObj.SetActive(false); gm.ChangeState("Play"); }); break;
			case "pause": gm.ChangeState("Pause"); break;
			case "play": gm.ChangeState("Play"); break;
			// The window is inactive, so it can only be reached through the static field.
			case "skills": GameScene.skills.SetActive(true); break;
			case "upgrade": Press("upgrade" + int.Parse(w[1]), () => UnityEngine.Object.FindObjectOfType<SP_upgradeMenu>().BTN_UpgradeSkill(int.Parse(w[1]))); break;
			case "buyxp": Press("btnBuyXP", UnityEngine.Object.FindObjectOfType<SP_upgradeMenu>().BTN_BuyExp); break;
			case "horn": Press("BuyCorn" + int.Parse(w[1]), () => GameObject.Find("BuyCorn" + w[1]).GetComponent<BuyCorn>().ButtonCorn(int.Parse(w[1]))); break;
			case "menu": gm.LoadMenu(int.Parse(w[1])); break;
			case "restart": gm.LevelRestart(); break;
			case "next": gm.LevelNext(); break;
			case "game": Application.LoadLevel("game"); break;
			case "url": Press("ButtonUrl", UnityEngine.Object.FindObjectOfType<ButtonUrl>().OpenUrl); break;
			// Look prints and returns, passing no frame.
			case "look": Look(); return true;
			default: return false;
		}
		// Every other accepted command passes one frame before the screen is printed.
		Scene.Frame();
		return true;
	}

	/// <summary>
	/// What stands under _Bots: the animals, food and water, with distance and bearing from the player.
	/// </summary>
	static void Look () {
		Vector3 p = plc.player.transform.position;
		foreach (GameObject g in new[] { "Animal", "food", "water" }.SelectMany(GameObject.FindGameObjectsWithTag)) {
			Vector3 d = g.transform.position - p;
			// Measured clockwise from +z: an offset along +x gives 90, along -z gives 180, and
			// along -x gives -90 + 360 = 270.
			double bearing = (Math.Atan2(d.x, d.z) * 180 / Math.PI + 360) % 360;
			Console.WriteLine($"  {g.name} {Vector3.Distance(g.transform.position, p):0.0} away, bearing {bearing:0}");
		}
	}

	public static string Screen () {
		if (GameObject.Find("GameManager") == null) return "[menu] (type game to play)";
		GameManager.PlayerData p = gm.playerInfo;
		Transform pl = plc.player.transform;
		string shown = (gm.totObj.activeSelf ? " [tutorial]" : "") + (gm.screenWin.activeSelf ? " [win]" : "") + (gm.screenLose.activeSelf ? " [lose]" : "");
		Radar radar = UnityEngine.Object.FindObjectOfType<Radar>();
		// A dot with alpha 0 is hidden; otherwise no red means green, some green means yellow
		// (Color.yellow has 1 and 0.92), and anything else is red.
		string dots = radar == null ? "" : string.Join(" ", radar.gr.Select(d => d.GetComponent<Image>().color).Select((c, i) => c.a == 0 ? null
			: (c.r == 0 ? "green" : c.g > 0 ? "yellow" : "red") + $"({radar.gr[i].transform.localPosition.x:0},{radar.gr[i].transform.localPosition.y:0})").Where(s => s != null));
		// FindIndex gives -1 when no horn is active, so horn shows 0; with Horn2 active it shows
		// 2.
		return $"Level {p.LevelCurrent} | {plc.TEXTMISS.text} | {plc.TEXTINFO.text} | {gm.gameState}{shown}\n" +
			$"  HP {plc.healthCurrent}/{plc.healthMax} EN {plc.energyCurrent}/{plc.energyMax} FD {plc.foodCurrent}/{plc.foodMax} DU {plc.dustCurrent}/{plc.dustMax}" +
			$" | XP {p.XP} LV {p.PLEVEL} | currency {p.xpCurrency} | SP {PlayerPrefs.GetInt("AvailableSkillPoints")} | horn {Array.FindIndex(plc.corns, c => c.activeSelf) + 1}" +
			$" | at ({pl.position.x:0.0}, {pl.position.y:0.0}, {pl.position.z:0.0}) heading {pl.rotation.eulerAngles.y:0} | light {RenderSettings.ambientIntensity:0.00} | radar {dots}";
	}
}
