/*
 * Runs the skill point menu for four skills stored as Skill_0_lvl to Skill_3_lvl in PlayerPrefs,
 * each capped at 10. An upgrade raises the level and spends SP equal to the new level, then
 * UpdateWindow redraws texts, bars and buttons and UpdateStatsInOtherScripts pushes the new
 * multipliers into PlayerController and every btnCd. The same two calls run at Awake so the stats
 * apply as soon as the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class SP_upgradeMenu : MonoBehaviour {
    /// <summary>
    /// A float, so level / MAXUPGRADE divides as floats: level 3 gives 0.3, not 0.
    /// </summary>
    private const float MAXUPGRADE = 10;

    private PlayerController playerController;
    private GameManager gameManager;
    public Text Text_AvailableSkillPoints;
    /*  Text components of each skill needed SP  */
    public Text Text_SpNeedDamage;
    public Text Text_SpNeedSpeed;
    public Text Text_SpNeedDash;
    public Text Text_SpNeedHerd;
    public Text HerdMaxAmount;
    /*  Button components of each skill  */
    public Button Button_UpgradeDamage;
    public Button Button_UpgradeSpeed;
    public Button Button_UpgradeDash;
    public Button Button_UpgradeHerd;
    /*  Image components of each skill level bar  */
    public Image Bar_Damage;
    public Image Bar_Speed;
    public Image Bar_Dash;
    public Image Bar_Herd;

    /*  Local variables */
    int AvailableSP;
    int UpgradeLevel_Damage;
    int UpgradeLevel_Speed;
    int UpgradeLevel_Dash;
    int UpgradeLevel_Dust;
    int DustMaxBase;


	// Use this for initialization
	void Start () {
        UpdateWindow();
	}

    void Update () {
    }

    void Awake () {
        // Found by type, so the first PlayerController in the scene is used.
        playerController = FindObjectOfType<PlayerController>();
        // Taken before any recomputation so repeated calls add the bonus once instead of stacking
        // it.
        DustMaxBase = playerController.dustMax;
        gameManager = FindObjectOfType<GameManager>();
        UpdateWindow();
        UpdateStatsInOtherScripts();
    }

    public void LvlUP () {
    	// Adds one point per call; it does not refresh the window.
    	PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints") + 1);
    }

    /*  Updating the skill upgrade window   */
    void UpdateWindow () {
        // Get Data:
            AvailableSP = PlayerPrefs.GetInt("AvailableSkillPoints");
            // Upgrade Levels:
                 UpgradeLevel_Damage = PlayerPrefs.GetInt("Skill_0_lvl");
                 UpgradeLevel_Speed = PlayerPrefs.GetInt("Skill_1_lvl");
                 UpgradeLevel_Dash = PlayerPrefs.GetInt("Skill_2_lvl");
                 UpgradeLevel_Dust = PlayerPrefs.GetInt("Skill_3_lvl");
        // Update UI:
            // Text Updating:
                 Text_AvailableSkillPoints.text = "Available Skill Points (SP): " + AvailableSP;
                 // The cost shown is the next level, level + 1, matching what BTN_UpgradeSkill
                 // deducts.
                 Text_SpNeedDamage.text = (UpgradeLevel_Damage + 1) + "SP";
                 Text_SpNeedSpeed.text = (UpgradeLevel_Speed + 1) + "SP";
                 Text_SpNeedDash.text = (UpgradeLevel_Dash + 1) + "SP";
                 Text_SpNeedHerd.text = (UpgradeLevel_Dust + 1) + "SP";
            // Text for herd:
                 HerdMaxAmount.text = UpgradeLevel_Dust.ToString();
            // Updating bars:
                 Bar_Damage.fillAmount = UpgradeLevel_Damage / MAXUPGRADE;
                 Bar_Speed.fillAmount = UpgradeLevel_Speed / MAXUPGRADE;
                 Bar_Dash.fillAmount = UpgradeLevel_Dash / MAXUPGRADE;
                 Bar_Herd.fillAmount = UpgradeLevel_Dust / MAXUPGRADE;
            // Buttons Updating:
                 if (AvailableSP > UpgradeLevel_Damage && UpgradeLevel_Damage < MAXUPGRADE) { Button_UpgradeDamage.interactable = true; }
                 else { Button_UpgradeDamage.interactable = false; }

                 if (AvailableSP > UpgradeLevel_Speed && UpgradeLevel_Speed < MAXUPGRADE) { Button_UpgradeSpeed.interactable = true; }
                 else { Button_UpgradeSpeed.interactable = false; }

                 if (AvailableSP > UpgradeLevel_Dash && UpgradeLevel_Dash < MAXUPGRADE) { Button_UpgradeDash.interactable = true; }
                 else { Button_UpgradeDash.interactable = false; }

                 if (AvailableSP > UpgradeLevel_Dust && UpgradeLevel_Dust < MAXUPGRADE) { Button_UpgradeHerd.interactable = true; }
                 else { Button_UpgradeHerd.interactable = false; }

        // Save data:
            gameManager.SavePlayerData();
    }

    void UpdateStatsInOtherScripts () {
        // Same damage formula as GameManager.LoadPlayerData.
        playerController.dmg_multiplier = (1 + PlayerPrefs.GetInt("Skill_0_lvl")/MAXUPGRADE)
                                         * (1 + PlayerPrefs.GetInt("Horn", 0));
        // Speed grows 10% per level, so level 4 gives 1.4.
        playerController.runSpeed_multiplier = 1 + PlayerPrefs.GetInt("Skill_1_lvl")/MAXUPGRADE;
        // dustMax is the scene's value, kept at Awake, raised by 10 plus the skill level.
        playerController.dustMax = 10 + PlayerPrefs.GetInt("Skill_3_lvl") + DustMaxBase;

        btnCd[] buttonsDash = FindObjectsOfType<btnCd>();
            foreach (btnCd buttonDash in buttonsDash) {
                // Dash cooldown shrinks 10% per level, reaching 0 at level 10.
                buttonDash.CD_multiplier = 1 - PlayerPrefs.GetInt("Skill_2_lvl")/MAXUPGRADE;
            }
    }

    /*  Function, which responsible for "Upgrade" button (UNITY EDITOR)
        Each index corresponds to skill, which will be upgraded, using this function   */
    public void BTN_UpgradeSkill (int index) {
        // Data Handler:
            string str = "Skill_"+index+"_lvl";
        
        // Upgrade 'Skill_X_lvl':
            PlayerPrefs.SetInt(str, PlayerPrefs.GetInt(str) + 1);
        
        // Decrease 'AvailableSkillPoints':
            PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints") - PlayerPrefs.GetInt(str));

        // Update menu window:
            UpdateWindow();
            
        // Update in other scripts:
            UpdateStatsInOtherScripts();
            // The index picks Skill_index_lvl; the level rises before the deduction, so going from
            // 2 to 3 costs 3 SP. Index 3 also adds one to allyAmount.
            if (index == 3) gameManager.playerInfo.allyAmount++;

        // Reports the upgraded index as an event through LANRIDORFlurry.
        FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player upgraded skill", index.ToString());
    }

    public void BTN_BuyExp()
    {
        // 500 xpCurrency buys 100 XP; when short, nothing is bought but the window still refreshes
        // and the event still fires.
        if(gameManager.playerInfo.xpCurrency >= 500){
            playerController.SetXP(playerController.GetXP() + 100);
            gameManager.playerInfo.xpCurrency = gameManager.playerInfo.xpCurrency - 500;
            playerController.UpdateStatsNow();
        }
        UpdateWindow();
        FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Buy Exp for money");
    }
}
