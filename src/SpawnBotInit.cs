/*
 * Drives all child SpawnBots: it holds the shared spawn table and village sphere, and each frame
 * checks step spawners in turn, calling CreateBot on those between 30 and 120 units from the
 * player.
 */
using UnityEngine;

public class SpawnBotInit : MonoBehaviour {

	public float dist;


	/// <summary>
	/// Weights are relative within an area: in the forest a wolf (3) is three times as likely as a
	/// bear (1).
	/// </summary>
	public BotToSpawn[] botsToSpawn = new BotToSpawn[] {
		new BotToSpawn("BotBear", 1),
		new BotToSpawn("BotWolf", 3),
		new BotToSpawn("BotLion", 3),
		new BotToSpawn("BotStag", 4),
		new BotToSpawn("BotBoar", 1, false, true, false),
		new BotToSpawn("FoodGrass", 1, true),
		new BotToSpawn("FoodGrain", 1, true, true),
		new BotToSpawn("WaterBarrel", 3, true, true, false),
		new BotToSpawn("FoodPumpkin", 1, true)
	};

	private int dhi = 14400;
	private int dlow = 900;



	public int step;
	public SpawnBot[] spawns;

	private Vector3[] vspawns;
	private GameObject[] gospawns;

	private Transform playertr;
	private float d;
	private float timer;
	private float t;
	private int x;
	private int n;
	private int rnd;
	
	public Transform VillageCenter;
	public float VillageRadiusSqr;
	
	void Awake () {
		// Squared, as SpawnBot compares it with a squared distance.
		VillageRadiusSqr = VillageCenter.gameObject.GetComponent<SphereCollider>().radius * VillageCenter.gameObject.GetComponent<SphereCollider>().radius;
		VillageCenter.GetComponent<SphereCollider>().enabled = false;
	}
	
	void Start () {
		playertr = GameObject.Find("Player").transform;
		
		spawns = GetComponentsInChildren<SpawnBot>();
		
		n = spawns.Length-1;
		// Positions are cached once, so a spawner moved later is still checked at its start
		// position.
		vspawns = new Vector3[spawns.Length];
		for (int i = 0; i < spawns.Length; i++) {
			vspawns[i] = spawns[i].transform.position;
		}
		
		gospawns = new GameObject[spawns.Length];
		for (int i = 0; i < spawns.Length; i++) {
			gospawns[i] = spawns[i].gameObject;
		}

	}

	void Update () {
		for (int i = 0; i < step; i++) {
			x++;
			// x advances before use and wraps, so checks cycle round-robin across frames, starting
			// at index 1.
			if(x >= spawns.Length) x = 0;

			d = ((vspawns[x] - playertr.position)).sqrMagnitude;

			// dhi and dlow are squared distances: 14400 and 900 are 120 and 30 units.
			if(d < dhi && d > dlow) {
				spawns[x].CreateBot();
			}
		}
	}
}
