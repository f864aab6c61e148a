/*
 * Drives a single player creature from the joystick position held on a GameManager on the same
 * object. FixedUpdate moves and turns the player object. Update drains and refills health, energy
 * and food, fills the UI bars, plays an animation clip chosen by the integer animstate, handles
 * eating and attacks and checks the goal for each level. Two PlayerTriggerCollider instances, one
 * in front and one behind, keep the tag and object they last touched in public fields, which the
 * controller reads and clears. Awake caches the GameManager and fills the stats before Start and
 * every update method use them. The countdowns eatf and attackf block ground movement and new
 * actions while they are above zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    private static PlayerController _instance;

	/// <summary>
	/// Returns the cached instance, searching the scene the first time. If none is found, it
	/// creates a new GameObject with this component, and that component's Awake then runs against
	/// unassigned inspector fields.
	/// </summary>
	public static PlayerController Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PlayerController>();
				if (_instance == null)
				{
					GameObject go = new GameObject("PlayerController");
					_instance = go.AddComponent<PlayerController>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set when Update runs the death path, so gm.Lose, the die sound and the ShowNow call happen
	/// only once.
	/// </summary>
	public bool oneDeath;

    public BuyCorn buyCorn;

    GameManager gm;
    public GameObject player;

    public float runSpeed;
    /// <summary>
    /// The base speed, copied from runSpeed in Awake. UpdateMovement rebuilds runSpeed from it on
    /// every physics step, so runSpeed edited at runtime is overwritten.
    /// </summary>
    float maxspeed;
    /// <summary>
    /// A ground movement multiplier. PlayerRun sets it to 2, and Update puts it back to 1 once
    /// speedTimer has run out.
    /// </summary>
    public float speedFocus;
    public float turnSpeed;
    public float attackSpeed;
    public Transform trForward;
    public Transform trCenter;
    public bool isNonDust;
    /// <summary>
    /// Set by Ground(). While it is set and the player is above y 753, Update holds animstate 8
    /// until timeFall runs out.
    /// </summary>
    public bool isFreeFall;
    public float speedTimer;

    public int healthMax;
    public int healthCurrent;
    public int energyMax;
    public int energyCurrent;
    public int foodMax;
    public int foodCurrent;
    public int dustMax;
    public int dustCurrent;

    PlayerType playerType;

    public int Damage;

    public UnityEngine.UI.Image barHealth;
    public UnityEngine.UI.Image barEnergy;
    public UnityEngine.UI.Image barFood;
    public UnityEngine.UI.Image barDust;

    public UnityEngine.UI.Text counterLEVEL;
    public UnityEngine.UI.Text counterLEVELForSkills;

    public PlayerTriggerCollider PTC, PTCBack;

    public GameObject btnFood;

    public Animation anim, animatr;
    /// <summary>
    /// AnimUpdate maps this code to a clip: 0 idle or fly, 1 amble, 2 walk, 3 combo attack, 4 right
    /// attack, 5 walk, 6 fly, 7 amble, 10 idle look-around, 12 death.
    /// </summary>
    public int animstate;
    /// <summary>
    /// eatf is the eating countdown. PlayerFood loads it from eattimer (2), and AnimUpdate removes
    /// 16 per second, so it clears about 0.125 s later unless AnimalEvents zeroes it first.
    /// </summary>
    float eattimer, eatf;
    public float attacktimer;
    float attackf;
    float attackfBack;

    public UnityEngine.UI.Text TEXTMISS,TEXTINFO;
    /// <summary>
    /// The scale trForward had in Awake. UpdateStats restores it each frame after its
    /// once-per-second change.
    /// </summary>
    Vector3 trforlocalscale;

    public float runSpeed_multiplier = 1;
    public float dust_multiplier = 1;
    public float dmg_multiplier = 1;

    /// <summary>
    /// Accumulates time between energy regen and drain ticks in UpdateMovement.
    /// </summary>
    float tenergy;

    bool swimbool = false;
    /// <summary>
    /// Accumulates time for the food tick in UpdateStats, which fires once every 4 s.
    /// </summary>
    float t = 0;
    float trft;

    float oot = 0;
    public float timeFall, timeFallMax;

    float jumpf;
    public float jumptimer;
    public bool inair;
    public Transform trJump;
    public float jumpSpeed;

    void Start()
    {
        // GetInt returns 1 when no CornCurrent key has been saved.
        buyCorn.SelectCorn(PlayerPrefs.GetInt("CornCurrent", 1));
        timeFall = timeFallMax;
        isFreeFall = false;
        if (PlayerPrefs.HasKey("CustomSkinCoin1") || PlayerPrefs.HasKey("CustomSkinCoin2") || PlayerPrefs.HasKey("CustomSkinCoin3") || PlayerPrefs.HasKey("CustomSkinCoin4"))
        {
            currentHair++;
        }

        PlayerPrefs.SetInt("CornLevel1", 1);
        // This mission text for levels 1 to 20 has to agree with the win conditions and the
        // progress text in UpdateMissionCheck. Levels above 20 leave TEXTMISS as it was, and any
        // mode other than 0 shows SURVIVE.
        if (gm.playerInfo.GameMode == 0)
        {
            if (gm.playerInfo.LevelCurrent == 1)
            {
                TEXTMISS.text = "Eat 2 times";
            }
            else if (gm.playerInfo.LevelCurrent == 2)
            {
                TEXTMISS.text = "Kill 1  bear";
            }
            else if (gm.playerInfo.LevelCurrent == 3)
            {
                TEXTMISS.text = "Kill 1  stags";
            }
            else if (gm.playerInfo.LevelCurrent == 4)
            {
                TEXTMISS.text = "Kill 1  wolfs";
            }
            else if (gm.playerInfo.LevelCurrent == 5)
            {
                TEXTMISS.text = "Eat 5 times";
            }
            else if (gm.playerInfo.LevelCurrent == 6)
            {
                TEXTMISS.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 7)
            {
                TEXTMISS.text = "Kill 2 stags";
            }
            else if (gm.playerInfo.LevelCurrent == 8)
            {
                TEXTMISS.text = "Kill 2 bear";
            }
            else if (gm.playerInfo.LevelCurrent == 9)
            {
                TEXTMISS.text = "Kill 2  wolfs";
            }
            else if (gm.playerInfo.LevelCurrent == 10)
            {
                TEXTMISS.text = "Eat 10 times";
            }
            else if (gm.playerInfo.LevelCurrent == 11)
            {
                TEXTMISS.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 12)
            {
                TEXTMISS.text = "Kill 5 stags";
            }
            else if (gm.playerInfo.LevelCurrent == 13)
            {
                TEXTMISS.text = "Eat 20 times";
            }
            else if (gm.playerInfo.LevelCurrent == 14)
            {
                TEXTMISS.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 15)
            {
                TEXTMISS.text = "Kill 5 bears";
            }
            else if (gm.playerInfo.LevelCurrent == 16)
            {
                TEXTMISS.text = "Kill 10 stags";
            }
            else if (gm.playerInfo.LevelCurrent == 17)
            {
                TEXTMISS.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 18)
            {
                TEXTMISS.text = "Kill 10 wolfs";
            }
            else if (gm.playerInfo.LevelCurrent == 19)
            {
                TEXTMISS.text = "Kill 10 bears";
            }
            else if (gm.playerInfo.LevelCurrent == 20)
            {
                TEXTMISS.text = "Kill 15 stags";
            }
        }
        else
        {
			TEXTMISS.text = "SURVIVE";
		}
    }

    /// <summary>
    /// Switches to bird mode. MovePlayer turns gravity off, the attack button is hidden, and
    /// because isGround is false an idle joystick drains energy instead of restoring it.
    /// </summary>
    public void Fly()
    {
        playerType = PlayerType.Bird;
        btnFly.SetActive(false);
        btnGround.SetActive(true);
        isGround = false;
        btnAttack.SetActive(false);
    }

    public void Ground()
    {
        playerType = PlayerType.Ground;
        btnFly.SetActive(true);
        btnGround.SetActive(false);
        isGround = true;
        // Starts the free-fall pose, which Update plays only while the player is still above y
        // 753.
        isFreeFall = true;
        btnAttack.SetActive(true);
    }

    /// <summary>
    /// The named object must be active in the scene and carry an AudioSource. Otherwise
    /// GameObject.Find returns null and the call throws.
    /// </summary>
    public void SoundPlay(string s)
    {
        GameObject.Find(s).GetComponent<AudioSource>().Play();
    }

    public int GetXP()
    {
        return gm.playerInfo.XP;
    }

    public void SetXP(int x)
    {
        gm.playerInfo.XP = x;
    }

    public int GetPLEVEL()
    {
        return gm.playerInfo.PLEVEL;
    }

    public void SetPLEVEL(int x)
    {
        gm.playerInfo.PLEVEL = x;
    }

    /// <summary>
    /// Runs every frame in Play after AnimUpdate. Touching food or water shows the eat button.
    /// Eating happens only while eatf is above 0.2, which means just after PlayerFood. Food gives
    /// +10 food, +8 health, +3 energy and +20 XP, and Update clamps the totals to their maxima.
    /// Water only hides the button.
    /// </summary>
    public void AnimalEvents()
    {
        if ((PTC.coltag == "food" || PTC.coltag == "water") && PTC.colobj != null)
        {
            btnFood.SetActive(true);
            ColliderCheck = true;
            // PlayerFood sets eatf to 2, and AnimUpdate lowers it to about 1.73 at 60 fps, so the
            // food is normally eaten in the same frame the button is pressed.
            if (eatf > 0.2f)
            {
                EatfCheck = true;
                if (PTC.coltag == "food")
                {
                    DestroyCheck = true;
                    currentEat++;
                    foodCurrent += 10;
                    healthCurrent += 8;
                    energyCurrent += 3;
                    gm.playerInfo.XP += 20;
                    Destroy(PTC.colobj);
                    SoundPlay("soundEat");
                    // Zeroing eatf ends the eating lock at once, so movement and attacks are free
                    // again. The trigger fields are cleared so the destroyed object is not used
                    // again.
                    eatf = 0;
                    PTC.colobj = null;
                    PTC.coltag = null;
                }
                btnFood.SetActive(false);
                PTC.GetComponent<BoxCollider>().enabled = true;
            }
        }
        else
        {
            PTC.GetComponent<BoxCollider>().enabled = true;
            btnFood.SetActive(false);
        }
    }

    public void AnimUpdate()
    {
        // Counts down at 16 times real time. Each countdown is clamped at 0, which the == 0f
        // checks elsewhere rely on.
        eatf -= Time.deltaTime * 16f;
        if (eatf < 0)
        {
            eatf = 0;
        }
        attackf -= Time.deltaTime;
        if (attackf < 0)
        {
            attackf = 0;
        }
        else
        {
            animstate = 4;
        }
        attackfBack -= Time.deltaTime;
        if (attackfBack < 0)
        {
            attackfBack = 0;
        }
        else
        {
            animstate = 6;
        }

        // Resets every clip to normal speed each frame, so the 1.3 speed set for state 1 lasts
        // only while that state holds.
        foreach (AnimationState a in anim)
        {
            a.speed = 1f;
        }

        if (isJump)
        {
            jumpf -= Time.deltaTime;
            animstate = 7;
            if (jumpf < 0)
            {
                jumpf = 0;
                isJump = false;
            }
        }

        // While health is above zero, states without a case play nothing new. Once health is at or
        // below zero, only state 12 plays a clip, the death clip.
        if (healthCurrent > 0)
        {
            if (animstate == 0)
            {
                if (playerType == PlayerType.Ground)
                {
                    if (!anim.IsPlaying("idleLookAround")) anim.Play("idleLookAround");
                }
                else
                   anim.Play("Fly");
            }
                else if (animstate == 1)
            {
                anim.Play("amble");
                foreach (AnimationState a in anim)
                {
                    a.speed = 1.3f;
                }
            }
                else if (animstate == 2)
                anim.Play("walk");
                else if (animstate == 3)
                anim.Play("TuskComboAttack");
                else if (animstate == 10)
                anim.Play("idleLookAround");
                else if (animstate == 4)
                anim.Play("tuskAttackR");
                else if (animstate == 5)
                anim.Play("walk");
                else if (animstate == 6)
                anim.Play("Fly");
                else if (animstate == 7)
                anim.Play("amble");
        }
            else if (animstate == 12)
                anim.Play("death");
    }

    void UpdateStats()
    {
        // trForward gets its stored scale back every frame. Once per second, its z scale is set to
        // 0.01 for that one frame only.
        trForward.localScale = trforlocalscale;
        trft += Time.deltaTime;
        if (trft > 1)
        {
            trft = 0f;
            trForward.localScale = new Vector3(trforlocalscale.x, trforlocalscale.y, 0.01f);
        }

        // Level-up needs XP above 250 × (PLEVEL + 1). At PLEVEL 1 that is more than 500 XP, after
        // which PLEVEL becomes 2, XP resets to 0 and 3 skill points are added to the saved total.
        if (gm.playerInfo.XP > 250 + gm.playerInfo.PLEVEL * 250)
        {
            SoundPlay("soundLvl");
            PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints")+3);
            gm.playerInfo.PLEVEL++;

            FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player reached level ", gm.playerInfo.PLEVEL.ToString());

            // Adds a child on every third level: 3, 6, 9 and so on.
            if (gm.playerInfo.PLEVEL % 3 == 0)
            {
                gm.playerInfo.childAmount++;
            }
            // currentLevel counts level-ups in this session, which the "Get a new level" goals
            // check.
            currentLevel++;
            gm.playerInfo.XP = 0;
        }
        t += Time.deltaTime;
        // Food falls by 2 every 4 s, so a full 100 lasts 200 s. At 0 it stays at 0, and each tick
        // costs 5 health, sets inFd.sas to 3 and starts the red fade.
        if (t > 4f)
        {
            t = 0;
            foodCurrent -= 2;
            if (foodCurrent <= 0)
            {
                healthCurrent -= 5;
                inFd.sas = 3;
                GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
                foodCurrent = 0;
            }

        }

        counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();
        counterLEVELForSkills.text = gm.playerInfo.PLEVEL.ToString();
    }

    /// <summary>
    /// Lets other code run one stats step outside Update. This also advances the trForward, food
    /// and level-up logic.
    /// </summary>
    public void UpdateStatsNow()
    {
        UpdateStats();
    }


    public void PlayerRun ()
	{
		// Costs 10 energy and doubles ground speed for 5 s. Calling it again while a boost is
		// running charges again and restarts the 5 s.
		if(energyCurrent>=10)
		{
			energyCurrent -= 10;
			speedFocus = 2f;
			speedTimer = 5f;
		}
	}

	public void SpellHeal ()
	{
		if(energyCurrent>=80)
		{
			// Integer division, so a healthMax of 101 heals 50.
			healthCurrent += healthMax/2;
			energyCurrent-=80;
			if(energyCurrent<0)
			{
				energyCurrent=0;
			}
			if(healthCurrent>healthMax)
			{
				healthCurrent=healthMax;
			}
		}
	}

	public void SpellBeckAttack ()
	{
		// Needs no eating, no front attack and at least 25 energy. Damage goes to whatever Animal
		// the rear trigger touches, at twice the base damage times dmg_multiplier.
		if(eatf == 0f && attackf==0f && energyCurrent>=25)
		{
			SoundPlay("soundPlayerAttack");
			energyCurrent-=25;
			if(energyCurrent<0)
			{
				energyCurrent=0;
			}
			attackfBack = attacktimer;
			// attackfBack was just set to attacktimer (0.8), so the 0.2 test passes here, and the
			// hit depends only on the rear trigger's tag.
			if (attackfBack > 0.2 && PTCBack.coltag == "Animal")
			{
				if (PTCBack.colobj != null)
				{
					PTCBack.colobj.GetComponent<BotController>().healthCurrent -= Damage*2 * dmg_multiplier;
				}
				SoundPlay("soundPunch");
			}
			animstate = 6;
		}
	}

	public void SpellSwipe ()
	{
		// Costs 45 energy for double damage to the Animal at the front trigger. It sets attackf,
		// which locks ground movement and other actions for attacktimer seconds.
		if(energyCurrent>=45 && eatf == 0f && attackf==0f)
		{
			SoundPlay("soundPlayerAttack");
			energyCurrent-=45;
			if(energyCurrent<0)
			{
				energyCurrent=0;
			}
			attackf = attacktimer;
			if (attackf > 0.2 && PTC.coltag == "Animal")
			{
				if (PTC.colobj != null)
				{
					PTC.colobj.GetComponent<BotController>().healthCurrent -= Damage*2 * dmg_multiplier;
				}
				SoundPlay("soundPunch");
			}        
			animstate = 4;
			// Sets the rigidbody velocity to launch the player forward at attackSpeed.
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
		}
	}

    /// <summary>
    /// The order matters. The spawn pose and base values come first, then gm is cached, then
    /// LoadPlayerData runs before the current stats are filled from the maxima.
    /// </summary>
    void Awake()
	{
        player.transform.position = stPos.position;
        player.transform.rotation = stPos.rotation;

        jumptimer = 0.8f;
        // Must be read before the first FixedUpdate rewrites runSpeed.
        maxspeed = runSpeed;

        isGround = true;

        trforlocalscale = trForward.localScale;
        animals = GameObject.FindGameObjectsWithTag("Animal");
        player.GetComponent<Rigidbody>().useGravity = true;

        // gm has to be a GameManager on this same GameObject. Start, Update and FixedUpdate all
        // dereference it.
        gm = GetComponent<GameManager>();
        // The animation source is found by the object name Ely2, which must exist at Awake.
        anim = GameObject.Find("Ely2").GetComponent<Animation>();
        rbpl = player.GetComponent<Rigidbody>();

        animstate = 0;

        eattimer = 2f;

        attacktimer = 0.8f;

        gm.LoadPlayerData();
        healthCurrent = healthMax;
        energyCurrent = energyMax;
        foodCurrent = foodMax;

        if (gm.playerInfo.PLEVEL <= 1)
        {
            gm.playerInfo.PLEVEL = 1;
        }

        // Reached only when healthMax is zero or less, because healthCurrent was just copied from
        // it. In that case energy comes from the saved PENERGY.
        if (healthCurrent <= 0)
        {
            healthCurrent = healthMax;
            energyCurrent = gm.playerInfo.PENERGY;
            foodCurrent = foodMax;
            if (gm.playerInfo.PLEVEL <= 1)
            {
                gm.playerInfo.PLEVEL = 1;
            }
        }

    }

    public void WINWIN()
    {

        gm.playerInfo.XP = GetXP();
        SoundPlay("soundWin");
        // GameObject.Find sees only active objects, so GameMenu must still be active when this
        // runs.
        GameObject.Find("GameMenu").SetActive(false);
        gm.playerInfo.XP = GetXP();
       
        gm.Win();
    }

    bool ColliderCheck;
    bool EatfCheck;
    bool DestroyCheck;

    public GameObject[] corns;

    void UpdateMissionCheck()
    {

        // In mission mode, a loss sets health, food and energy to 25, so health is above zero
        // again once the loss has been reported.
        if (gm.playerInfo.GameMode == 0 && healthCurrent <= 0 )
        {
            healthCurrent = 25;
            foodCurrent = 25;
            energyCurrent = 25;
            SoundPlay("soundPlayerDamage");
            gm.Lose();
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().ShowNow();
            GameObject.Find("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventStr("User Lose");
		}

        // Each level's goal is a counter threshold. Level 7, for example, wins once currentStag
        // reaches 2, and until then TEXTINFO reads "Kill 1/2 stag". The check repeats every frame
        // while the condition holds.
        if (gm.playerInfo.GameMode == 0)
        {
            if (gm.playerInfo.LevelCurrent == 1 && currentEat >= 2)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 2 && currentBear >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 3 && currentStag >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 4 && currentWofs >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 5 && currentEat >= 5)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 6 && currentLevel >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 7 && currentStag >= 2)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 8 && currentBear >= 2)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 9 && currentWofs >= 2)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 10 && currentEat >= 10)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 11 && currentLevel >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 12 && currentStag >= 5)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 13 && currentEat >= 20)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 14 && currentLevel >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 15 && currentBear >= 5)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 16 && currentStag >= 10)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 17 && currentLevel >= 1)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 18 && currentWofs >= 10)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 19 && currentBear >= 10)
            {
                WINWIN();
            }
            else if (gm.playerInfo.LevelCurrent == 20 && currentStag >= 15)
            {
                WINWIN();
            }

            if (gm.playerInfo.LevelCurrent == 1)
            {
                TEXTINFO.text = "Eat " + currentEat.ToString() + "/2 times";
            }
            else if (gm.playerInfo.LevelCurrent == 2)
            {
                TEXTINFO.text = "Kill " + currentBear.ToString() + "/1 bear";
            }
            else if (gm.playerInfo.LevelCurrent == 3)
            {
                TEXTINFO.text = "Kill " + currentStag.ToString() + "/1 stag";
            }
            else if (gm.playerInfo.LevelCurrent == 4)
            {
                TEXTINFO.text = "Kill " + currentWofs.ToString() + "/1 wolf";
            }
            else if (gm.playerInfo.LevelCurrent == 5)
            {
                TEXTINFO.text = "Eat " + currentEat.ToString() + "/5 times";
            }
            else if (gm.playerInfo.LevelCurrent == 6)
            {
                TEXTINFO.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 7)
            {
                TEXTINFO.text = "Kill " + currentStag.ToString() + "/2 stag";
            }
            else if (gm.playerInfo.LevelCurrent == 8)
            {
                TEXTINFO.text = "Kill " + currentBear.ToString() + "/2 bear";
            }
            else if (gm.playerInfo.LevelCurrent == 9)
            {
                TEXTINFO.text = "Kill " + currentWofs.ToString() + "/2 wolf";
            }
            else if (gm.playerInfo.LevelCurrent == 10)
            {
                TEXTINFO.text = "Eat " + currentEat.ToString() + "/10 times";
            }
            else if (gm.playerInfo.LevelCurrent == 11)
            {
                TEXTINFO.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 12)
            {
                TEXTINFO.text = "Kill " + currentStag.ToString() + "/5 stag";
            }
            else if (gm.playerInfo.LevelCurrent == 13)
            {
                TEXTINFO.text = "Eat " + currentEat.ToString() + "/20 times";
            }
            else if (gm.playerInfo.LevelCurrent == 14)
            {
                TEXTINFO.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 15)
            {
                TEXTINFO.text = "Kill " + currentBear.ToString() + "/5 bear";
            }
            else if (gm.playerInfo.LevelCurrent == 16)
            {
                TEXTINFO.text = "Kill" + currentStag.ToString() + "/10 stags";
            }
            else if (gm.playerInfo.LevelCurrent == 17)
            {
                TEXTINFO.text = "Get a new level";
            }
            else if (gm.playerInfo.LevelCurrent == 18)
            {
                TEXTINFO.text = "Kill " + currentWofs.ToString() + "/10 wolf";
            }
            else if (gm.playerInfo.LevelCurrent == 19)
            {
                TEXTINFO.text = "Kill " + currentBear.ToString() + "/10 bear";
            }
            else if (gm.playerInfo.LevelCurrent == 20)
            {
                TEXTINFO.text = "Kill" + currentStag.ToString() + "/15 stags";
            }
        }
		else
		{
			// Modes other than mission mode show no progress text.
			TEXTINFO.text = null;	
		}
    }

    void Update()
    {
        // With no energy, the player sinks at 2 × runSpeed per second. At zero energy runSpeed
        // equals maxspeed, so a maxspeed of 10 sinks 20 units per second.
        if (energyCurrent <= 0)
        {
            energyCurrent = 0;
            player.transform.Translate(5f * Vector3.down   * runSpeed* 0.4f  * Time.deltaTime);
        }

        // Above y 760 the Ground button is hidden. Lower down, it is shown again in any mode other
        // than ground.
        if (player.transform.position.y > 760) {
            btnGround.SetActive (false);
        } else if (playerType != PlayerType.Ground)
        {
            btnGround.SetActive (true);
        }
        if (isFreeFall)
        {
            if (player.transform.position.y>753)
            {
                animstate = 8;
                // Counts unscaled time, so the fall pose also times out while the game is paused.
                // It counts only while the player is above y 753.
                timeFall -= Time.unscaledDeltaTime;
                if (timeFall<=0)
                {
                    isFreeFall = false;
                    animstate = 0;
                    timeFall = timeFallMax;
                }
            }
        }

        // Uses integer percent. With healthMax 90, a health of 23 gives 2300/90 = 25, which counts
        // as low. Each further drop below the last recorded health sets inHp.sas to 3 again.
        if (healthCurrent * 100 / healthMax <= 25)
        {
            if (hpCheck > healthCurrent)
            {
                inHp.sas = 3;
                hpCheck = healthCurrent;
            }
        }
        else
        {
            hpCheck = healthCurrent;
        }
        // The death path runs only once, thanks to oneDeath, and only while timeScale is exactly
        // 1.
        if (healthCurrent <= 0 && !oneDeath && Time.timeScale==1f)
        {
            gm.Lose();
			oneDeath = true;
            SoundPlay("soundDie");
            GameObject.Find("GBNHZshow").GetComponent<GBNHZshow>().ShowNow();
            GameObject.Find("LANRIDORFlurry").GetComponent<LANRIDORFlurry>().pSetEventStr("User Lose");
        }

        if (speedTimer > 0)
        {
            speedTimer -= Time.deltaTime;
        }

        else
        {
            speedFocus = 1f;
            speedTimer = 0;
        }

        // The float casts keep the fill from collapsing to 0 or 1 under integer division. The bars
        // read the values before the upper clamps just below.
        barHealth.fillAmount = (float)healthCurrent / (float)healthMax;
        barEnergy.fillAmount = (float)energyCurrent / (float)energyMax;
        barFood.fillAmount = (float)foodCurrent / (float)foodMax;
        barDust.fillAmount = (float)dustCurrent / (float)dustMax;

        // Only upper bounds are enforced here. Lower bounds are enforced by the methods that spend
        // each stat.
        if(healthCurrent>healthMax)
        {
            healthCurrent=healthMax;
        }
        if(energyCurrent>energyMax)
        {
            energyCurrent=energyMax;
        }
        if(foodCurrent>foodMax)
        {
            foodCurrent=foodMax;
        }
        if(dustCurrent>dustMax)
        {
            dustCurrent=dustMax;
        }

		// The stat, animation, eating and mission steps run only in Play. Their order matters:
		// AnimUpdate lowers eatf before AnimalEvents checks it.
		if(gm.gameState == GameManager.GameState.Play)
		{
        UpdateStats();
        AnimUpdate();
        AnimalEvents();
        UpdateMissionCheck();
        UpdateDebug();
			}
    }

    public void FixedUpdate()
    {
        if (gm.gameState == GameManager.GameState.Play)
        {
            UpdateMovement();
        }
    }

    void UpdateMovement()
    {
        // energyCurrent*100/energyMax is integer percent. At 50/100 energy, a multiplier of 1 and
        // maxspeed 10, runSpeed is 50/20 + 10 = 12.5, and at zero energy it is maxspeed.
        runSpeed = energyCurrent*100/energyMax* runSpeed_multiplier / 20f + maxspeed;

        if (gm.JoyPos.x < 0)
        {
            RotatePlayer();

        }
        else if (gm.JoyPos.x > 0)
        {
            RotatePlayer();

        }

        // set joy back transparency
        if (gm.JoyPos.x == 0 && gm.JoyPos.y == 0)
        {
            // The joystick background is invisible when the stick is centred and 10% opaque while
            // it is in use.
            GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0f);
        }
        else
        {
            GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1f, 1f, 1f, 0.1f);
        }

        MovePlayer();

        // A centred stick returns to idle unless eating. Attack and jump states set in AnimUpdate
        // during the next Update override this.
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0 && eatf == 0f)
        {
            animstate = 0;
        }

        // With the stick centred, a tick every 0.15 s gives +2 energy on the ground (about 13 per
        // second) or -1 in the air. Air drain below zero is clamped back to 0 by Update. Pushing
        // forward past 0.5 costs 1 per second on the ground or 5 in the air. Other stick positions
        // let tenergy keep growing, so the next idle tick comes at once.
        tenergy += Time.deltaTime;
        if (gm.JoyPos.y == 0 && gm.JoyPos.x == 0)
        {
            if (tenergy > 0.15f)
            {
                tenergy = 0;
                if (isGround)
                {
                    energyCurrent += 2;
                }
                else
                {
                    energyCurrent -= 1;
                }

                if (energyCurrent >= energyMax)
                {
                    energyCurrent = energyMax;
                }
            }
        }
        else
        {
            if (gm.JoyPos.y > 0.5f)
            {
                if (tenergy > 1)
                {
                    tenergy = 0;
                    if (isGround)
                    {
                        energyCurrent -= 1;
                    }
                    else
                    {
                        energyCurrent -= 5;
                    }

                    if (energyCurrent <= 0)
                    {
                        energyCurrent = 0;

                    }
                }
            }
        }
    }

    Vector3 vel;
    public void RotatePlayer()
    {
        // Sets the turning pose only when not eating or attacking and the stick is nearly level
        // forward-back. The rotation itself is applied in every case.
        if (eatf == 0f && attackf == 0f)
        {
            if (Mathf.Abs(gm.JoyPos.y) < 0.1f)
            {
                if (Mathf.Abs(gm.JoyPos.x) < 0.6f)
                {
                    if (playerType == PlayerType.Ground)
                        animstate = 5;
                    else
                        animstate = 8;
                }
                else
                {
                    if (playerType == PlayerType.Ground)
                        animstate = 5;
                    else
                        animstate = 8;
                }
            }
        }
        // Turns by x × turnSpeed × 2 degrees per physics step. With x 0.5 and turnSpeed 3, that is
        // 3 degrees, or 150 degrees per second at 50 steps per second.
        player.transform.Rotate(new Vector3(0f, gm.JoyPos.x * turnSpeed * 2, 0f));
    }

    Rigidbody rbpl;

    public void MovePlayer()
	{
		if(playerType == PlayerType.Bird)
		{
			// Bird mode always flies forward, even while eating or attacking. Pushing the stick up
			// climbs at runSpeed × 0.3 × y per second, and pulling it below -0.2 dives. Between
			// -0.2 and 0 the height stays the same.
			player.GetComponent<Rigidbody>().useGravity = false;
			player.transform.Translate (2f * transform.forward * runSpeed * Time.deltaTime);
			if(eatf == 0 && attackf == 0f)
			{
				if(gm.JoyPos.y > 0.8f)
				{
					animstate = 6;
				}

				if(gm.JoyPos.y>0f)
				{
					animstate = 6;
					player.transform.Translate (Vector3.up * runSpeed*0.3f * Time.deltaTime* gm.JoyPos.y);
					player.transform.Translate (transform.forward*2* runSpeed * Time.deltaTime   * gm.JoyPos.y*0.2f);
				}
				else if(gm.JoyPos.y<-0.2f)
				{
					animstate = 6;
					player.transform.Translate (Vector3.down * runSpeed*0.8f * Time.deltaTime* -gm.JoyPos.y);
					// Forces the vertical velocity to -0.17 × runSpeed while diving. The other
					// axes keep their current values.
					rbpl.velocity = new Vector3(rbpl.velocity.x, runSpeed * -0.17f,rbpl.velocity.z);
					player.transform.Translate (transform.forward*2* runSpeed * Time.deltaTime   *  -gm.JoyPos.y*0.2f);
				}
			}
		}
		else if(playerType == PlayerType.Ground && eatf == 0 && attackf == 0f)
		{
			// vel is the displacement for one step, since it is scaled by fixedDeltaTime. With
			// runSpeed 12 and speedFocus 1, a full stick runs at 18 units/s, y 0.6 walks at 4.8
			// units/s, and backing up moves at a third of y's share.
			vel = Vector3.zero;
			player.GetComponent<Rigidbody>().useGravity = true;
			if(gm.JoyPos.y > 0.8f)
			{
				animstate = 1;
				vel += transform.forward* runSpeed*3/2 * Time.fixedDeltaTime * gm.JoyPos.y * speedFocus;	
			}
			else if(gm.JoyPos.y<= 0.8f && gm.JoyPos.y > 0)
			{
				animstate = 2;
				vel += transform.forward* runSpeed*Time.fixedDeltaTime * gm.JoyPos.y * speedFocus/1.5f;
			}
			else if(gm.JoyPos.y < 0)
			{
				animstate = 5;
				vel += transform.forward* runSpeed*Time.fixedDeltaTime * gm.JoyPos.y/3 * speedFocus;
			}			
			if(vel != Vector3.zero)
			{
				// Inside FixedUpdate, Time.deltaTime equals the fixed step, so each second spent
				// moving on the ground earns 5 XP.
				XPforRun += Time.deltaTime;
			}
			if(XPforRun>1f)
			{
                XPforRun = 0f;
                gm.playerInfo.XP += 5;
			}
			player.transform.Translate(vel);
		}
    }

    float XPforRun;

    int txt;

    public void PlayerAttack()
	{
		if(eatf == 0 && attackf==0f)
		{
			SoundPlay("soundPlayerAttack");
			// Costs 5 energy but needs none; energy is floored at 0. Damage is Damage ×
			// dmg_multiplier to the Animal at the front trigger.
			energyCurrent-=5;
			
			if(energyCurrent<0)
			{
				energyCurrent=0;
			}
			attackf = attacktimer;
			// attackf was just set to attacktimer (0.8), so the hit depends only on what the front
			// trigger holds at the moment of the press.
			if (attackf > 0.2 && PTC.coltag == "Animal")
			{
				if (PTC.colobj != null)
				{
					PTC.colobj.GetComponent<BotController>().healthCurrent -= Damage * dmg_multiplier;
                }
				SoundPlay("soundPunch");
			}
			animstate = 4;
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
		}
	}

    public void PlayerFood()
	{
		// Only starts the eating timer and pose. AnimalEvents does the actual eating while eatf is
		// above 0.2.
		if(btnFood.activeSelf == true &&  eatf == 0f && attackf == 0f)
		{
			animstate = 3;
			eatf = eattimer;
		}
	}

	public void PlayerJump ()
	{	
		if(!inair)
		{
			isJump = true;
			jumpf = jumptimer;
			SoundPlay("soundJump");
			// The launch velocity points toward trJump. With trJump 2 up and 1 ahead and jumpSpeed
			// 5, the velocity is (0, 10, 5) in world axes.
			player.GetComponent<Rigidbody>().velocity = (trJump.position - player.transform.position) * jumpSpeed;
			if (isJump)
			{
				animstate = 7;
			}
		}
	}

    /// <summary>
    /// Holds animstate 7 in AnimUpdate until jumpf, loaded from jumptimer (0.8 s), runs out.
    /// </summary>
    bool isJump;

    public string[] stayAnims;

    public GameObject btnFly, btnGround;
    public GameObject Dust;
    public bool isGround;

    /// <summary>
    /// The health and food warnings set these objects' sas field to 3.
    /// </summary>
    public fadeStats inHp, ibEn, inFd, inWt, inDu;
    public GameObject[] animals;
    public GameObject[] equips;

    private ParticleSystem ptcl;

    /// <summary>
    /// The health at which the low-health warning last fired. The warning fires again only when
    /// health falls below it.
    /// </summary>
    int hpCheck;

    public GameObject FadeDeath;

    public UnityEngine.UI.Button btnHeal;
    public UnityEngine.UI.Button btnSwipe;
    public UnityEngine.UI.Button btnBeckAttack;
    public GameObject btnAttack;
    public Transform stPos;

    public GBNHZshow lanridor;

    /// <summary>
    /// Progress counters compared in UpdateMissionCheck. In this class, currentEat rises in
    /// AnimalEvents and currentLevel rises on level-up.
    /// </summary>
    public int currentWofs, currentEat, currentLevel,
    currentHair = 0, currentBear = 0, currentColor = 0, currentHorse = 0,  currentChild = 0, currentFox =0, currentStag=0;
    void UpdateDebug()
    {
    }
    
}
/// <summary>
/// Remembers the last collider that stays inside this trigger, ignoring layer 12 and objects tagged
/// ally, neutral or Terrain. Food contact lasts 1.2 s after the last stay. During that window, food
/// farther than 11 units is dropped. Leaving food, an Animal or water clears both fields.
/// </summary>
public class PlayerTriggerCollider : MonoBehaviour
{

	public string coltag;
	public UnityEngine.GameObject colobj;
	public float freezet;
	
	void Update()
	{
		freezet -= Time.deltaTime;
		// Once freezet reaches 0, the distance check stops. A food reference is then kept until
		// the trigger exits or another collider replaces it.
		if (freezet < 0)
		{
			freezet = 0;
		}
        else if (freezet >= 0f && coltag == "food" && colobj != null)
        {
            d = Vector3.Distance(colobj.transform.position, transform.position);
            if(d>11f)
            {
                freezet = 0f;
                colobj = null;
                // Stores the text "null" rather than null. Neither value matches the tags
                // AnimalEvents and the attacks compare against.
                coltag = "null";
            }
        }
	}

    public float d;

	void OnTriggerStay(Collider col)
	{
		// Runs for each overlapping collider on every physics step, so when several overlap, the
		// last one processed in the step is the one kept.
		if (col.gameObject != null && col.gameObject.layer != 12 && !col.CompareTag("ally")  && !col.CompareTag("neutral") && !col.CompareTag("Terrain"))
		{
			colobj = col.gameObject;
			coltag = col.gameObject.tag;
			if(coltag == "food")
			{
				freezet =  1.2f;
			}
		}
	}

	void OnTriggerExit (Collider col)
	{
		// Only these three tags clear the fields on exit. Leaving any other kept object leaves it
		// stored until another collider replaces it.
		if(col.CompareTag("food") ||col.CompareTag("Animal") ||col.CompareTag("water"))
		{
			colobj = null;
			coltag = null;
		}
	}
}
