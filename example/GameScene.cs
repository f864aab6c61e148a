// Scene "game", built in code in place of the engine's scene file: only what the game's scripts look up by
// name or read from the Inspector. Art, models and sounds are blank placeholders.
using UnityEngine;
using UnityEngine.UI;

public static class GameScene {
	/// <summary>
	/// Kept here because the window is switched off at the end of Build, and GameObject.Find only
	/// returns active objects, so Program reaches it through this field.
	/// </summary>
	public static GameObject skills;

	public static void Register () {
		Scene.Add("game", Build);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are measured from the parent along its
	/// own axes: a child made at (0, 1, 2) under the player sits 1 above it and 2 ahead of it.
	/// </summary>
	static GameObject Go (string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged") {
		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T> (string name, GameObject parent) where T : Component, new() {
		return Go(name, parent.transform).AddComponent<T>();
	}

	/// <summary>
	/// Press in Program reads the Button's interactable flag, so each object the host can press is
	/// made here with a Button.
	/// </summary>
	static GameObject Btn (string name, GameObject parent) {
		GameObject g = Go(name, parent.transform);
		g.AddComponent<Button>();
		return g;
	}

	/// <summary>
	/// Sizes are full widths: Scene.Physics uses half of each, times the object's scale, so a 1 by
	/// 2 by 2 box reaches 0.5, 1 and 1 from its centre.
	/// </summary>
	static void Box (GameObject g, float sx, float sy, float sz, bool trigger) {
		BoxCollider b = g.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
	}

	static fadeStats Icon (string name, GameObject parent) {
		GameObject g = Go(name, parent.transform);
		g.AddComponent<Image>();
		return g.AddComponent<fadeStats>();
	}

	static void Build () {
		GameObject gmo = Go("GameManager");
		// PlayerController is added before GameManager, and Scene wakes, starts and updates
		// components in the order they were added, so its Awake and Start run first.
		PlayerController plc = gmo.AddComponent<PlayerController>();
		GameManager gm = gmo.AddComponent<GameManager>();
		gmo.AddComponent<UpgradeManager>();
		// Its bonus is for a bought copy, which nothing here can confirm: it stays off.
		IfYouBuyItIGiveYouMoney bonus = gmo.AddComponent<IfYouBuyItIGiveYouMoney>();
		bonus.amount = 1000;
		bonus.enabled = false;
		gm.playerInfo.LevelCurrent = 1;
		gm.playerInfo.GameMode = 0;
		gm.gameURL = "https://example.com/game";

		GameObject player = Go("Player", null, 0, 0, 0, "Player");
		player.AddComponent<Rigidbody>();
		Box(player, 1, 2, 2, false);
		// The front and back triggers share the player's root, and Scene.Physics skips pairs with
		// one root, so they only touch other objects: the front box spans z 1 to 3, so a 2-wide
		// animal box at z 4 (spanning 3 to 5) touches it.
		GameObject front = Go("trForward", player.transform, 0, 1, 2);
		Box(front, 2, 2, 2, true);
		GameObject back = Go("trBack", player.transform, 0, 1, -2);
		Box(back, 2, 2, 2, true);
		GameObject fly = Go("FlyTrigger", player.transform, 0, -1, 0);
		Box(fly, 1, 1, 1, true);
		GameObject ely = Go("Ely2", player.transform);
		ely.AddComponent<Animation>();
		plc.player = gm.PL = player;
		plc.trForward = front.transform;
		plc.trCenter = player.transform;
		plc.PTC = front.AddComponent<PlayerTriggerCollider>();
		plc.PTCBack = back.AddComponent<PlayerTriggerCollider>();
		plc.trJump = Go("trJump", player.transform, 0, 1, 1).transform;
		plc.stPos = Go("stPos").transform;
		plc.runSpeed = 10;
		plc.speedFocus = 1;
		plc.turnSpeed = 1;
		plc.attackSpeed = 5;
		plc.jumpSpeed = 5;
		plc.Damage = 25;
		plc.timeFallMax = 2;
		plc.dustMax = 100;
		Go("_Bots");
		Go("Terrain", null, 0, 0, 0, "Terrain").AddComponent<Terrain>();
		// A solid box, not a trigger, centred at z -30 and covering x from -8 to 8 and z from -38
		// to -22.
		Box(Go("LandingArea", null, 0, 0, -30, "Ground"), 16, 40, 16, false);

		SpawnBotInit init = Go("SpawnBotInit").AddComponent<SpawnBotInit>();
		init.step = 2;
		init.VillageCenter = Go("VillageCenter", init.transform, 60, 0, 40).transform;
		init.VillageCenter.gameObject.AddComponent<SphereCollider>().radius = 20;
		// Read as (x, z) pairs, these 16 numbers give 8 spawn points; (55, 35) is about 7.1 from
		// the village centre at (60, 40), inside its radius of 20, while (0, 40) is 60 away.
		float[] points = { 55, 35, 65, 45, 60, 50, 0, 40, -40, 30, -35, -50, 30, -80, -90, 10 };
		for (int i = 0; i < points.Length; i += 2) Go("SpawnBot", init.transform, points[i], 0, points[i + 1]).AddComponent<SpawnBot>();

		GameObject hud = Go("HUD");
		gm.screenGame = hud;
		Radar radar = Add<Radar>("Radar", hud);
		radar.gr = new GameObject[6];
		// Screen in Program reads the colour and local position of these six dots.
		for (int i = 0; i < radar.gr.Length; i++) radar.gr[i] = Add<Image>("dot", radar.gameObject).gameObject;
		plc.barHealth = Add<Image>("barHealth", hud);
		plc.barEnergy = Add<Image>("barEnergy", hud);
		plc.barFood = Add<Image>("barFood", hud);
		plc.barDust = Add<Image>("barDust", hud);
		plc.counterLEVEL = Add<Text>("counterLEVEL", hud);
		plc.TEXTMISS = Add<Text>("TEXTMISS", hud);
		plc.TEXTINFO = Add<Text>("TEXTINFO", hud);
		gm.CurrencyText = Add<Text>("Currency", hud);
		gm.xpBar = Add<Image>("xpBar", hud);
		plc.btnFood = Btn("btnFood", hud);
		plc.btnFly = Btn("btnFly", hud);
		plc.btnGround = Btn("btnGround", hud);
		plc.btnAttack = Btn("btnAttack", hud);
		plc.btnHeal = Btn("btnHeal", hud).GetComponent<Button>();
		plc.btnSwipe = Btn("btnSwipe", hud).GetComponent<Button>();
		plc.btnBeckAttack = Btn("btnBack", hud).GetComponent<Button>();
		// The cooldown is 3 s times CD_multiplier (1), so with 0.02 s frames the button stays off
		// for about 150 frames after a run.
		Btn("btnRun", hud).AddComponent<btnCd>().cooldown = 3;
		Btn("btnJump", hud);
		// GameObject.Find skips hidden objects, so eat and ground do nothing until the game shows
		// these buttons; FlyTrigger therefore gets btnGround by reference.
		plc.btnFood.SetActive(false);
		plc.btnGround.SetActive(false);
		fly.AddComponent<FlyTrigger>().btnGRND = plc.btnGround;
		plc.inHp = Icon("inHp", hud);
		plc.ibEn = Icon("ibEn", hud);
		plc.inFd = Icon("inFd", hud);
		plc.inWt = Icon("inWt", hud);
		plc.inDu = Icon("inDu", hud);
		GameObject fade = Go("FadeRed", hud.transform);
		fade.AddComponent<Image>().color = new Color(1, 0, 0, 0);
		fade.AddComponent<FadeRed>();
		Add<GUITexture>("SingleJoyBack", hud);
		Go("GameMenu", hud.transform);
		Btn("ButtonUrl", hud).AddComponent<ButtonUrl>().url = gm.gameURL;

		gm.screenPause = Go("screenPause");
		gm.screenWin = Go("screenWin");
		gm.screenLose = Go("screenLose");
		// The tutorial is left active, so a new game opens with it shown until the tutor command
		// hides it.
		gm.totObj = Go("Tutorial");
		Btn("btnTutor", gm.totObj);
		Add<TutorSc>("hint", gm.totObj);
		gm.screenPause.SetActive(false);
		gm.screenWin.SetActive(false);
		gm.screenLose.SetActive(false);

		skills = Go("SkillWindow");
		SP_upgradeMenu sp = skills.AddComponent<SP_upgradeMenu>();
		sp.Text_AvailableSkillPoints = Add<Text>("points", skills);
		sp.Text_SpNeedDamage = Add<Text>("needDamage", skills);
		sp.Text_SpNeedSpeed = Add<Text>("needSpeed", skills);
		sp.Text_SpNeedDash = Add<Text>("needDash", skills);
		sp.Text_SpNeedHerd = Add<Text>("needHerd", skills);
		sp.HerdMaxAmount = Add<Text>("herd", skills);
		sp.Button_UpgradeDamage = Btn("upgrade0", skills).GetComponent<Button>();
		sp.Button_UpgradeSpeed = Btn("upgrade1", skills).GetComponent<Button>();
		sp.Button_UpgradeDash = Btn("upgrade2", skills).GetComponent<Button>();
		sp.Button_UpgradeHerd = Btn("upgrade3", skills).GetComponent<Button>();
		sp.Bar_Damage = Add<Image>("barDamage", skills);
		sp.Bar_Speed = Add<Image>("barSpeed", skills);
		sp.Bar_Dash = Add<Image>("barDash", skills);
		sp.Bar_Herd = Add<Image>("barHerd", skills);
		Btn("btnBuyXP", skills);
		// This counterLEVEL and xpBar share their names with the HUD's; GameObject.Find returns
		// the first active match in creation order, which is the HUD's one.
		plc.counterLEVELForSkills = Add<Text>("counterLEVEL", skills);
		gm.xpBarInSkills = Add<Image>("xpBar", skills);
		skills.SetActive(false);

		GameObject shop = Go("Shop");
		int[] costs = { 0, 500, 1500 };
		plc.corns = new GameObject[costs.Length];
		plc.equips = new GameObject[costs.Length];
		for (int i = 0; i < costs.Length; i++) {
			plc.corns[i] = Go("Horn" + (i + 1), ely.transform);
			plc.equips[i] = Go("Equip" + (i + 1), ely.transform);
			GameObject b = Btn("BuyCorn" + (i + 1), shop);
			BuyCorn bc = b.AddComponent<BuyCorn>();
			// ind runs from 1 to 3, matching the BuyCorn name and Program's horn n; the first horn
			// costs 0.
			bc.ind = i + 1;
			bc.cost = costs[i];
			bc.plc = plc;
			bc.gm = gm;
			bc.Equip = plc.equips[i];
			bc.costObject = Add<Text>("cost", b).gameObject;
			bc.costObject.GetComponent<Text>().text = costs[i].ToString();
		}
		// GetComponentsInChildren lists objects in creation order, so [0] is BuyCorn1.
		plc.buyCorn = shop.transform.GetComponentsInChildren<BuyCorn>()[0];

		foreach (string s in new[] { "soundCoin", "soundWin", "soundEat", "soundLvl", "soundPlayerAttack", "soundPunch", "soundPlayerDamage", "soundDie", "soundJump" }) {
			Go(s).AddComponent<AudioSource>();
		}
		gm.gb = plc.lanridor = Go("GBNHZshow").AddComponent<GBNHZshow>();
		Go("LANRIDORFlurry").AddComponent<LANRIDORFlurry>();
		Go("DayAndNight").AddComponent<DayAndNight>();
		RenderSettings.skybox = new Material();

		for (int i = 0; i < 4; i++) {
			// Coins 0 to 2 go under CoinSpot objects at z 5, 7 and 9; coin 3 goes under a DustSpot
			// at z 5 + 2 × 3 = 11 and is the dust one.
			GameObject c = Go("Coin", Go(i < 3 ? "CoinSpot" : "DustSpot", null, 0, 0, 5 + 2 * i).transform);
			c.layer = 12;
			Box(c, 1, 1, 1, true);
			c.AddComponent<Coin>().isDust = i == 3;
		}

		string[] bots = { "BotBear", "BotWolf", "BotLion", "BotStag", "BotBoar" };
		for (int i = 0; i < bots.Length; i++) {
			GameObject b = Go(bots[i], null, 0, 0, 0, "Animal");
			Box(b, 2, 2, 2, false);
			BotController bc = b.AddComponent<BotController>();
			bc.healthCurrent = 100;
			// The first three, bear, wolf and lion, are aggressive; stag and boar are not.
			bc.agressive = i < 3;
			// Resources.Add takes the template out of the scene, so it never updates or collides;
			// only copies made by Instantiate do.
			Resources.Add(bots[i], b);
		}
		foreach (string f in new[] { "FoodGrass", "FoodGrain", "FoodPumpkin", "WaterBarrel" }) {
			GameObject g = Go(f, null, 0, 0, 0, f == "WaterBarrel" ? "water" : "food");
			Box(g, 1, 1, 1, false);
			Resources.Add(f, g);
		}
	}
}
