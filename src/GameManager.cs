/*
 * Holds the player's saved progress and the game state: Awake loads PlayerData and stat maxima
 * from PlayerPrefs into itself and the PlayerController on the same object, and state changes
 * freeze or resume Time.timeScale. Scene changes first write progress back with SavePlayerData.
 * Update keeps the currency text and XP bars in sync each frame. Win and Lose switch screens and
 * stop time; the level methods set timeScale back to 1 before loading a scene, since a frozen
 * scale would carry into it.
 */
using UnityEngine; 
using UnityEngine.UI;

public class GameManager : MonoBehaviour {
    private static GameManager _instance;

    private int tutor;

    public GBNHZshow gb;
    public GameObject screenGame;
    public GameObject screenPause;
    public GameObject screenWin;
    public GameObject screenLose;
    public GameManager.GameState gameState;
    public GameObject PL;
    public string gameURL;
    public Vector2 JoyPos;
    public GameManager.PlayerData playerInfo;
    public Text CurrencyText;
    public Image xpBar;
    public Image xpBarInSkills;
    public GameObject totObj;
    public int ADSCounter;
    public int ADSCounterMax;

    /// <summary>
    /// Returns the cached instance, else the first GameManager found in the scene, else a new
    /// object named GameManager with one added.
    /// </summary>
    public static GameManager Instance{
		get {
			if(_instance == null){
				_instance = FindObjectOfType<GameManager>();
				
				if(_instance == null) {
					GameObject go = new GameObject("GameManager");
					_instance = go.AddComponent<GameManager>();
				}
			}
			return _instance;
		}
	}

    void Awake()
    {   
        // Loading pauses for the tutorial or starts play.
        LoadPlayerData();
    }

    public void SetJoy(Vector2 v){
        JoyPos = v;
    }

    /*  UPDATE METHOD ====================  */
    void Update(){
    	CurrencyText.text = playerInfo.xpCurrency.ToString();
        // Fill is XP over the XP needed for the level, 250 + 250 times PLEVEL; with PLEVEL 1 that
        // is 500, so 250 XP shows half. The float casts avoid integer division, which would show 0
        // until full.
        xpBar.fillAmount = (float)playerInfo.XP /(float)(250+playerInfo.PLEVEL*250);
        xpBarInSkills.fillAmount = (float)playerInfo.XP /(float)(250+playerInfo.PLEVEL*250);
    }
    /*  ChangeState METHOD ====================  */
    public void ChangeState(string state){
        // Unknown names only log a warning and leave state and timeScale as they are.
        switch (state)
        {
            case "Play":
                gameState = GameManager.GameState.Play;
                Time.timeScale = 1;
            break;
            case "Pause":
                gameState = GameManager.GameState.Pause;
                Time.timeScale = 0;
            break;
            case "Win":
                gameState = GameManager.GameState.Win;
                Time.timeScale = 0;
            break;
            case "Lose":
                gameState = GameManager.GameState.Lose;
                Time.timeScale = 0;
            break;
            default:
                Debug.LogWarning("STATE NOT FOUND!"); 
             break;   
        }
    }

    /*  LoadMenu METHOD ====================  */
    public void LoadMenu (int lvls) {
    	// Any nonzero lvls stores 1, so the menu sees only 0 or 1.
    	if(lvls == 0){
            PlayerPrefs.SetInt("lvls", 0);
            SavePlayerData();
            Time.timeScale = 1;
            Application.LoadLevel ("menu");
        } else {
            PlayerPrefs.SetInt("lvls", 1);
            SavePlayerData();
            Time.timeScale = 1;
            Application.LoadLevel ("menu");
        }
    }
    /*  LevelRestartMETHOD ====================  */   
    public void LevelRestart () {
        SavePlayerData();
        Time.timeScale = 1;
        Application.LoadLevel ("game");
    }
    /*  LevelNext METHOD ====================  */
    public void LevelNext () {
    	// LevelCurrent stops at 10: once it is 10, the scene reloads on level 10 again.
    	if(playerInfo.LevelCurrent != 10){
            SavePlayerData();
            playerInfo.LevelCurrent += 1;
        }
        SavePlayerData();
        Time.timeScale = 1;
        Application.LoadLevel ("game");
    }
    /*  Win METHOD ====================  */
    public void Win () {
    	// LevelEnded records the finished level, and LevelCurrent moves past it before saving, so
    	// MaxOpenLevel can rise to the next level.
    	playerInfo.LevelEnded = playerInfo.LevelCurrent;
    	playerInfo.LevelCurrent += 1;
    	SavePlayerData();
        gameState = GameManager.GameState.Win;
        Time.timeScale = 0;

        screenGame.SetActive(false);
        screenWin.SetActive(true);
        // Stores the game time modulo 180, a value from 0 up to just under 180 seconds.
        PlayerPrefs.SetFloat("ADS_Timer", Time.time % 180);
    }
    /*  Lose METHOD ====================  */
    public void Lose () {
        gameState = GameManager.GameState.Lose;
        Time.timeScale = 0;
        Debug.Log("Lose");

        screenGame.SetActive(false);
        screenLose.SetActive(true);

        GameObject.Find("soundWin").GetComponent<AudioSource>().mute = true;
    }

    /*  LoadPlayerData Method ====================  */ 
    public void LoadPlayerData () {
        // Level fields keep their serialized values when no key exists; the rest fall back to
        // defaults, 0 except PLEVEL 1 and PENERGY 50.
        if(PlayerPrefs.HasKey ("LevelCurrent")){
            playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");
        }
        if(PlayerPrefs.HasKey ("LevelEnded")){
            playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");
        }
        if(PlayerPrefs.HasKey("GAMEMODE")){
            playerInfo.GameMode = PlayerPrefs.GetInt("GAMEMODE");
        }  

        playerInfo.XP = PlayerPrefs.GetInt ("XP");
        playerInfo.allyAmount = PlayerPrefs.GetInt ("allyAmount");
        playerInfo.childAmount = PlayerPrefs.GetInt ("childAmount");
        playerInfo.MyAlly = PlayerPrefs.GetInt ("MyAlly");
        playerInfo.MyChildren = PlayerPrefs.GetInt ("MyChildren");
        playerInfo.PLEVEL = PlayerPrefs.GetInt ("PLEVEL", 1);
        playerInfo.xpCurrency = PlayerPrefs.GetInt ("xpCurrency");
        playerInfo.PENERGY = PlayerPrefs.GetInt ("PENERGY", 50);

        tutor = PlayerPrefs.GetInt("tutor",0);

        // Each level adds 100 to the base 100, so healthLvl 2 gives 300, and the current value
        // starts full; food and energy follow the same rule.
        GetComponent<PlayerController>().healthMax = 100 + Mathf.RoundToInt ( 100 * PlayerPrefs.GetInt ("healthLvl") );
        GetComponent<PlayerController>().healthCurrent = GetComponent<PlayerController>().healthMax;

        GetComponent<PlayerController>().foodMax = 100 + Mathf.RoundToInt ( 100 * PlayerPrefs.GetInt ("foodLvl") );
        GetComponent<PlayerController>().foodCurrent = GetComponent<PlayerController>().foodMax;

        GetComponent<PlayerController>().energyMax = 100 + Mathf.RoundToInt ( 100 * PlayerPrefs.GetInt ("agilityLvl") );
        GetComponent<PlayerController>().energyCurrent = GetComponent<PlayerController>().energyMax;

        // tutor is 0 until SaveTutor runs, so a first launch shows totObj and pauses time.
        if(tutor == 0){
        	totObj.SetActive(true);
        	ChangeState ("Pause");
        } else {
        	totObj.SetActive(false);
        	ChangeState ("Play");
        }

        // Damage is (1 + Skill_0_lvl/10) times (1 + Horn): level 3 with Horn 1 gives 1.3 times 2 =
        // 2.6. SP_upgradeMenu recomputes it the same way after upgrades.
        GetComponent<PlayerController>().dmg_multiplier = (1 + (float)(PlayerPrefs.GetInt("Skill_0_lvl", 0))/10) *
                                (1 + PlayerPrefs.GetInt("Horn", 0));
    }

    /*  SaveTutor Method ====================  */ 
    public void SaveTutor () {
        PlayerPrefs.SetInt("tutor", 1);

        // getMoney runs only while the money key is 0 or absent and IfYouBuyItIGiveYouMoney on
        // this object is enabled.
        int mon = PlayerPrefs.GetInt("money",0);
        if (mon == 0 && GetComponent<IfYouBuyItIGiveYouMoney> ().enabled) {
            GetComponent<IfYouBuyItIGiveYouMoney>().getMoney();
        }

        // Flushes PlayerPrefs to disk now rather than waiting for application exit.
        PlayerPrefs.Save();
    }

    /*  SavePlayerData Method ====================  */ 
    public void SavePlayerData () {

        PlayerPrefs.SetInt ("LevelCurrent", playerInfo.LevelCurrent);
        PlayerPrefs.SetInt ("LevelEnded", playerInfo.LevelEnded);
        PlayerPrefs.SetInt ("MyChildren", playerInfo.MyChildren);
        PlayerPrefs.SetInt ("MyAlly", playerInfo.MyAlly);
        PlayerPrefs.SetInt ("allyAmount", playerInfo.allyAmount);
        PlayerPrefs.SetInt ("childAmount", playerInfo.childAmount);
        PlayerPrefs.SetInt ("XP", playerInfo.XP);
        PlayerPrefs.SetInt ("PLEVEL", playerInfo.PLEVEL);
        PlayerPrefs.SetInt ("xpCurrency", playerInfo.xpCurrency);

        GetComponent<UpgradeManager>().SavePP();

        // MaxOpenLevel, default 1, only increases: replaying a lower level never lowers it.
        int level = PlayerPrefs.GetInt("MaxOpenLevel",1);
        if (playerInfo.LevelCurrent > level) {
            PlayerPrefs.SetInt("MaxOpenLevel",playerInfo.LevelCurrent);
        }
    }

    /*  OpenGameURL Method ====================  */  
    public void OpenGameURL (string sURL) {
            Application.OpenURL(sURL);
    }
    /*  GameState ====================  */
    public enum GameState{Play, Pause, Win, Lose}

    /// <summary>
    /// Serializable so Unity can show and store it on this component in the Inspector.
    /// </summary>
    [System.Serializable]
    public struct PlayerData {
        public int XP;
        public int PLEVEL;
        public int PHEALTH;
        public int PENERGY;
        public int PFOOD;
        public int MyAlly;
        public int MyChildren;
        public int allyAmount;
        public int childAmount;
        public int xpCurrency;
        public int LevelCurrent;
        public int LevelEnded;
        public int GameMode;
    }
}
