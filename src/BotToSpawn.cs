/*
 * Describes one spawnable entry: a Resources prefab name, a relative weight for the weighted pick
 * in SpawnBot, whether it counts as food or water, and which areas, village or forest, may spawn
 * it.
 */
using UnityEngine;

public class BotToSpawn {
	public string NameInResources;
	public bool isFoodOrWater;
	public bool Village;
	public bool Forest;
	public int ChanceWeight;

	//Different constructors for different bots
	
	public BotToSpawn(string nameInResources, int chanceweight) {
		NameInResources = nameInResources;
		ChanceWeight = chanceweight;
		isFoodOrWater = false;
		Village = false;
		Forest = true;
	}

	public BotToSpawn(string nameInResources, int chanceweight, bool isfood) {
		NameInResources = nameInResources;
		isFoodOrWater = isfood;
		ChanceWeight = chanceweight;
		Village = false;
		Forest = true;
	}

	/// <summary>
	/// isVillageOnly picks exactly one area: true gives village only, false gives forest only.
	/// </summary>
	public BotToSpawn(string nameInResources, int chanceweight, bool isfood, bool isVillageOnly) {
		NameInResources = nameInResources;
		isFoodOrWater = isfood;
		ChanceWeight = chanceweight;
		Village = isVillageOnly;
		Forest = !isVillageOnly;
	}

	public BotToSpawn(string nameInResources, int chanceweight, bool isfood, bool isVillage, bool inForest) {
		NameInResources = nameInResources;
		isFoodOrWater = isfood;
		ChanceWeight = chanceweight;
		Village = isVillage;
		Forest = inForest;
	}
}
