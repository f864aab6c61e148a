/*
 * Draws a rotating radar: each frame it turns with the player's yaw, clears every blip in gr, then
 * colors and places blip i for plc.animals[i], the list SpawnBot refreshes and adds animals to
 * only while it is shorter than gr.
 */
using UnityEngine;
using UnityEngine.UI;

public class Radar : MonoBehaviour {

	private const float MAXR = 150f;
	public GameObject[] gr;
	private Transform pltr;
	private PlayerController plc;
	private Color calpha;
	private float x;
	private float y;
	private float a;

	void Awake () {
		calpha  = new Color(1f,1f,1f,0f);
		pltr = GameObject.Find("Player").transform;
		plc = GameObject.Find ("GameManager").GetComponent<PlayerController>();
	}
	

	void Update () {
		a = pltr.rotation.eulerAngles.y;
		this.transform.rotation = Quaternion.Euler (0, 0, a);
		foreach(GameObject gor in gr){
			// Hiding every blip first leaves no stale blip for an index whose animal is gone.
			gor.GetComponent<Image>().color = calpha;
		}
		
		for(int i = 0; i < plc.animals.Length; i++)
		{
			if(plc.animals[i] != null && i < plc.animals.Length)
			{
				Vector3 rp = plc.animals[i].transform.position - pltr.position;
                float d = rp.sqrMagnitude;
                // Squared distance under 4950 means within about 70.4 units.
                bool inView = d < 4950.0f;
                bool targetHasBotController = plc.animals[i].GetComponent<BotController>() != null;
                if(inView)
				{
                    if (targetHasBotController) {
                        // Red marks aggressive bots, yellow calm ones, green anything without
                        // BotController.
                        if (plc.animals[i].GetComponent<BotController>().agressive)
                            gr[i].GetComponent<Image>().color = Color.red;
                        else
                            gr[i].GetComponent<Image>().color = Color.yellow;
                    }
                    else {
                        gr[i].GetComponent<Image>().color = Color.green;
                    }

                }
				else
				{
					gr[i].GetComponent<Image>().color = calpha;
				}

				a =  pltr.rotation.eulerAngles.y;
				// The world x/z offset maps straight to the blip's local x/y, one to one, and the
				// radar's own rotation turns it with the player.
				gr[i].transform.localPosition = new Vector3(rp.x,rp.z,0f);
			}
		}
	}
}
