/*
 * Turns a marker into a spawn point: Start hides its mesh, uses the village sphere in SpawnBotInit
 * to decide where it stands, and keeps only the table entries allowed there. CreateBot, called by
 * SpawnBotInit, draws one entry by weight and places it only when nothing similar is already too
 * close. Animal spawns also refresh plc.animals, the list Radar reads.
 */
using UnityEngine;

public class SpawnBot : MonoBehaviour {

	private PlayerController plc;
	private Transform pl;
	private float d;
	private float md;
	private float t;
	private float timer;
	private int max;
	private GameObject g;
	private int rnd;
	private float dhi;
	private float dlow;
	
	private Transform trBots;

	public bool isFish = false;
    public bool isBird = false;
    private GameObject[] Foods;
	
	public bool isInsideVillage = false;
	private SpawnBotInit spawnBotInit;
	private bool[] AvailableBots; //The array, in which each bot has flag true, if it can be chosen by this spawn

    private int AllChanches = 0;
    private Terrain terrain;
    private TerrainData terrainData;
    private BotToSpawn botToSpawn;

	void Start () {
		plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
        terrain = FindObjectOfType<Terrain>();
        terrainData = terrain.terrainData;
        // Live animals are capped at the number of radar blips.
        max = FindObjectOfType<Radar>().gr.Length;
	    timer = 1f;
		dhi = 14400;
		dlow = 900;


		trBots = GameObject.Find("_Bots").transform;
		pl = GameObject.Find("Player").transform;

		Destroy(GetComponent<MeshRenderer>());
		Destroy(GetComponent<MeshFilter>());

		if(transform.position.y < -100){isFish = true;}
		
		
		spawnBotInit = FindObjectOfType<SpawnBotInit>();
		AvailableBots = new bool[spawnBotInit.botsToSpawn.Length];
		// Both sides are squared; SpawnBotInit sets VillageRadiusSqr in Awake, which runs before
		// this Start.
		if((transform.position - spawnBotInit.VillageCenter.transform.position).sqrMagnitude < spawnBotInit.VillageRadiusSqr) isInsideVillage = true;
		
		SetBotAvailability();
	}
	
	// Calculating, which bots can be spawned by this SpawnBot
	void SetBotAvailability () {
		// Village spawners take Village entries, others take Forest entries; AllChanches sums the
		// weights taken. With the default table a forest spawner sums 1+3+3+4+1+1 = 13 and a
		// village one 1+1+3 = 5.
		for (int i = 0; i < AvailableBots.Length; i++) {
			AvailableBots[i] = false;
			if(isInsideVillage) {
				if(spawnBotInit.botsToSpawn[i].Village) AvailableBots[i] = true;
			} else {
				if(spawnBotInit.botsToSpawn[i].Forest) AvailableBots[i] = true;
			}
			
			if (AvailableBots[i]) AllChanches += spawnBotInit.botsToSpawn[i].ChanceWeight;
		}
	}
	
	public void CreateBot () {
        // Distance to land :
        float landDist = 0.1f;
        // Randomize the bot to spawn, according to the chances, which are weights:
        int randBot = Random.Range(0, AllChanches);
        int botIndex = 0;
        // Subtracts each available weight until randBot goes negative; that entry wins. Forest
        // example, randBot 5: bear leaves 4, wolf 1, lion -2, so a lion spawns.
        while (randBot >= 0) {
            if (AvailableBots[botIndex]) {
                randBot -= spawnBotInit.botsToSpawn[botIndex].ChanceWeight;
            }
            if (randBot < 0) {
                botToSpawn = spawnBotInit.botsToSpawn[botIndex];
            }
            botIndex++;
        }

		if (!botToSpawn.isFoodOrWater) {
			plc.animals = GameObject.FindGameObjectsWithTag("Animal");
			if (plc.animals.Length >= 0 && plc.animals.Length < max) {
				md = 9999999f;
				for (int i = 0; i < plc.animals.Length; i++) {
					if(plc.animals[i].activeSelf){
						d = (plc.animals[i].transform.position - transform.position).sqrMagnitude;
							// Distances under 0.001 are ignored, so an object standing exactly on
							// the spawn point does not block it.
							if( d > 0.001f && d < md) { md = d;}
					}
				}

				// 90 is squared: the nearest active animal must be over about 9.5 units away.
				if(md > 90){
					g = Instantiate(Resources.Load(botToSpawn.NameInResources) as GameObject,
								transform.position + new Vector3(0, landDist, 0), Quaternion.Euler(0, Random.Range(0, 359), 0)) as GameObject;
					g.transform.SetParent(trBots);
					// Naming after the resource drops the (Clone) suffix Unity adds.
					g.name = botToSpawn.NameInResources;
				}
			}
		} else {
			Foods = GameObject.FindGameObjectsWithTag("food");
			md = 9999999f;
			for (int i = 0; i < Foods.Length; i++) {
				d = (new Vector2(Foods[i].transform.position.x - transform.position.x,
                              Foods[i].transform.position.z - transform.position.z)).sqrMagnitude;
				if(d < md) {md = d;}
			}

			Foods = GameObject.FindGameObjectsWithTag("water");
			for (int i = 0; i < Foods.Length; i++) {
				d = (new Vector2(Foods[i].transform.position.x - transform.position.x,
                              Foods[i].transform.position.z - transform.position.z)).sqrMagnitude;
				if(d < md) {md = d;}
			}

			// Food and water distances use only x and z; food is placed only if none is within
			// about 2.2 units (squared 5), right on the point without the animal lift.
			if(md > 5){
				g = Instantiate(Resources.Load(botToSpawn.NameInResources) as GameObject, transform.position, Quaternion.Euler (0, Random.Range(0,359), 0)) as GameObject;
				g.transform.SetParent(trBots);
				g.name = botToSpawn.NameInResources;
			}
		}
	}
}
