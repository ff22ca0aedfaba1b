/*
 * Runs one fight scene. Start fills the HUD and versus bars from the static choices in
 * MainMenuScripting and shows the entrance. Update rolls fresh random values every frame, drives
 * the stamina glow and the enemy special, and watches the static isFail and isComp flags to start
 * the fail or completion flow after 3 seconds. UI buttons reach Buttons(string) by name, and the
 * attack methods fire player animator triggers only while the shared static flags of
 * PlayerScripting and EnemyScripting allow it. Completion writes coins and level progress to
 * PlayerPrefs. Failure offers one revive before the fail panel, and ad calls go through
 * _ads_manager on counters.
 */
using GoogleMobileAds.Api;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManagerScripting : MonoBehaviour
{

	/// <summary>
	/// Assigned in Start so other scripts, and the TouchToSkip branch, reach this scene's manager.
	/// </summary>
	public static GameManagerScripting instance = null;
	/// <summary>
	/// Set true by EnemyStartFight and by Revive.
	/// </summary>
	public static bool isFight;
	public static bool isNext;
	/// <summary>
	/// Records that the single revive has been used; reset in Start because every retry or next
	/// level reloads the scene.
	/// </summary>
	public static bool OneTimeRevive;
	/// <summary>
	/// Re-rolled every frame in Update to 0..4; it is used for the ulti and taunt numbers of both
	/// fighters.
	/// </summary>
	public int Rvalue;
	/// <summary>
	/// Re-rolled every frame to 0..5; it is used as the player's ulti number and as the next enemy
	/// index in the Next button.
	/// </summary>
	public int Rvalue2;
	public int RFlagV;
	/// <summary>
	/// Fill amounts run from 0 to 1; the player stamina bar must be exactly 1 to unlock the
	/// special.
	/// </summary>
	public Image PHealthSlider;
	public Image EHealthSlider;
	public Image PStaminaSlider;
	public Image EStaminaSlider;

	public Image PStaminaVS;
	public Image PDefenseVS;
	public Image PPowerVS;

	public Image EStaminaVS;
	public Image EDefenseVS;
	public Image EPowerVS;

	public Image PlayerFlag;
	public Image EnemyFlag;

	float PTHealth;
	float PCHealth;
	/// <summary>
	/// Both are static and are set outside this class; Update reacts to them every frame.
	/// </summary>
	public static bool isFail;
	public static bool isComp;
	public GameObject MainCam;
	public GameObject FailCam;
	public GameObject FailCamPos;

	public GameObject CompCam;

	public GameObject HitSound1;
	public GameObject HitSound2;
	public GameObject HitSound3;
	public GameObject HitSoundFall;
	public GameObject HitSoundKO;
	public GameObject CrowdApplause;
	public GameObject CrowdBoo;
	public GameObject TauntComeHere;
	public GameObject TauntShh;
	public GameObject Tauntbeatyou;
	public GameObject BellSound;
	public GameObject Victory;
	public GameObject CoinSound;

	public GameObject P1B;
	public GameObject P2B;
	public GameObject K1B;
	public GameObject K2B;
	public GameObject PSB;
	public GameObject StaminaBar;
	public GameObject TouchToSkip;
	public SlowMotion slowmotion;

	public GameObject MissionCompletepanel;
	public GameObject MissionFailPanel;
	public GameObject MissionPausePanel;
	public GameObject RevivePanel;
	public GameObject FightPanel;

	public GameObject EntranceCamP;
	public GameObject EntranceCamE;
	public GameObject FightCam;
	public GameObject EnemyEntrance;
	public GameObject PlayerEntrance;
	public GameObject EnemyFight;
	public GameObject PlayerFight;
	public GameObject Canvas;
	public GameObject EntranceCrowd;
	public GameObject StaminaGlow;
	public GameObject RingCrowd;

	public Text RewardText;
	public Text PlayerName;
	public Text EnemyName;

	/// <summary>
	/// Indexed by MainMenuScripting.Flagno and by RFlagV in 0..15, so it needs at least 16 sprites.
	/// </summary>
	public Sprite[] Flags;
	public string url = "";
	/// <summary>
	/// Static, so the count survives scene reloads; a pause interstitial is requested on every even
	/// count.
	/// </summary>
	public static int PauseCounter = 0;

	// Use this for initialization

	void Start()
	{ 

		print("levleno = " + MainMenuScripting.currentlevel);
		OneTimeRevive = false;
		raebool = true;
		failbool = true;
		failbool2 = true;
		coinbool = true;
		// Keeps the screen from dimming during a fight.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		isComp = false;
		isFail = false;
		isNext = false;
		isFight = false;
		PlayerName.text = PlayerPrefs.GetString("Name");
		EnemyName.text = MainMenuScripting.EnemyName;
		PlayerFlag.sprite = Flags[MainMenuScripting.Flagno];
		// Update has not rolled RFlagV yet here, so the enemy flag's index is rolled now.
		RFlagV = UnityEngine.Random.Range(0, 16);
		EnemyFlag.sprite = Flags[RFlagV];
		instance = this;
		// Pausing the AudioListener mutes all scene audio when music is turned off in the menu.
		AudioListener.pause = !MainMenuScripting.Music;
		// Only the child at the chosen player index is switched on; the other entrance models keep
		// the state they have in the scene.
		PlayerEntrance.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive(true);
		PStaminaVS.fillAmount = MainMenuScripting.currentPStamina;
		PDefenseVS.fillAmount = MainMenuScripting.currentPDefense;
		PPowerVS.fillAmount = MainMenuScripting.currentPPower;
		EStaminaVS.fillAmount = MainMenuScripting.currentEStamina;
		EDefenseVS.fillAmount = MainMenuScripting.currentEDefense;
		EPowerVS.fillAmount = MainMenuScripting.currentEPower;
        // Time.timeScale is global and Pause_ads sets it to 0, so a reload from the pause menu
        // would otherwise keep the game frozen.
        Time.timeScale = 1;
       _ads_manager.Instance._show_admob_Banner(AdPosition.TopLeft);
}


	// Update is called once per frame
	void Update()
	{
		// Once a revive is used, the revive panel is forced hidden every frame.
		if (OneTimeRevive == true)
		{
			RevivePanel.SetActive(false);
		}
		// The fail camera is looked up by tag every frame, so it replaces the inspector reference;
		// if nothing carries the tag, FailCam becomes null and Revive then uses that value.
		FailCam = GameObject.FindGameObjectWithTag("FailCam");
		RFlagV = UnityEngine.Random.Range(0, 16);


		Rvalue = UnityEngine.Random.Range(0, 5);

		Rvalue2 = UnityEngine.Random.Range(0, 6);

		// The two checks split exactly at full: 1 shows the special button and glow, anything
		// below hides them.
		if (PStaminaSlider.fillAmount == 1)
		{
			PSB.gameObject.SetActive(true);
			StaminaGlow.GetComponent<Animator>().SetBool("isGlow", true);
		}
		if (PStaminaSlider.fillAmount < 1)
		{
			PSB.gameObject.SetActive(false);
			StaminaGlow.GetComponent<Animator>().SetBool("isGlow", false);
		}
		// The enemy special starts only when its stamina is full and neither fighter is busy;
		// setting isEnemyUlti blocks every player attack gate below.
		if (EStaminaSlider.fillAmount == 1 && EnemyScripting.isEnemyCombo == false && PlayerScripting.isPlayerUlti == false && isComp == false && isFail == false && EnemyScripting.EOG == false && PlayerScripting.isPlayerCombo == false && PlayerScripting.isPlayerKick == false && EnemyScripting.EOnHalt == false)
		{
			EnemyScripting.isEnemyUlti = true;
			EnemyScripting.instance.GetComponent<Animator>().SetBool("Ulti", true);
			// The same roll feeds both UltiNo and TauntNo, e.g. Rvalue 3 plays ulti 3 with taunt
			// 3.
			EnemyScripting.instance.GetComponent<Animator>().SetInteger("UltiNo", Rvalue);
			EnemyScripting.instance.GetComponent<Animator>().SetInteger("TauntNo", Rvalue);
		}
		// While the flag stays set and the panel is hidden, a new isFailed call is scheduled each
		// frame; isFailed rechecks the panel, so calls that land after it opens do nothing.
		if (isFail == true)
		{
			Canvas.SetActive(false);
			if (!MissionFailPanel.activeSelf)
			{
				Invoke("isFailed", 3f);
			}
		}
		if (isComp == true)
		{
			Canvas.SetActive(false);
			if (!MissionCompletepanel.activeSelf)
			{
				Invoke("isComplete", 3f);
			}
		}

	}
	/// <summary>
	/// Shows the fail panel, then runs the fail banner and ad step 0.25 s later.
	/// </summary>
	void isRevivePan()
	{
		MissionFailPanel.SetActive(true);
		Invoke("Fail_ads", 0.25f);
	}
	/// <summary>
	/// The first failure only shows the revive panel; a failure after the revive has been used goes
	/// straight to the fail panel 1 s later.
	/// </summary>
	void isFailed()
	{
		if (!MissionFailPanel.activeSelf)
		{
			if (OneTimeRevive == false && !RevivePanel.activeSelf)
			{
				RevivePanel.SetActive(true);
			}
			else if (OneTimeRevive == true && isFail == true && !MissionFailPanel.activeSelf)
			{
				Invoke("isRevivePan", 1f);
			}
		}
	}

	/// <summary>
	/// Lets the rate panel appear once per scene load even though isComplete is called repeatedly.
	/// </summary>
	public bool raebool;
	public bool failbool;

	/// <summary>
	/// Limits Fail_ads to one run per scene load.
	/// </summary>
	public bool failbool2;

	/// <summary>
	/// Makes sure the level's coins are added to TotalCoins once, whatever number of times
	/// isComplete runs.
	/// </summary>
	bool coinbool;

	/// <summary>
	/// Until the player has rated, even levels show the rate panel first and the completion panel
	/// waits for RateUshide or RateUsShow. Odd levels, or a player who has already rated, go
	/// straight to RateUshide. For example, level 4 with RateUs 0 shows the rate panel, while level
	/// 5 shows the completion panel.
	/// </summary>
	public void isComplete()
	{
		if (!MissionCompletepanel.activeSelf)
		{
			if (PlayerPrefs.GetInt("RateUs", 0) == 0)
			{
				if ((MainMenuScripting.currentlevel) % 2 == 0)
				{
					if (raebool)
					{
						rateUspanel.SetActive(true);
						raebool = false;
					}
				}
				else
				{
					RateUshide();
				}
			}
			else
			{
				RateUshide();
			}
			// Marks that a level has been completed at least once; Fail_ads requires this before
			// showing fail interstitials.
			PlayerPrefs.SetInt("firsttimes", 1);
			if (coinbool)
			{
				PlayerPrefs.SetInt("TotalCoins", PlayerPrefs.GetInt("TotalCoins") + MainMenuScripting.currentCoins);
				coinbool = false;
			}
			// Levels holds the highest completed level; the >= check means replaying an old level
			// never lowers it.
			if ((MainMenuScripting.currentlevel) >= PlayerPrefs.GetInt("Levels"))
			{
				PlayerPrefs.SetInt("Levels", MainMenuScripting.currentlevel);
			}
		}
	}

	public GameObject rateUspanel;

	/// <summary>
	/// Ends the rate prompt: it shows the completion panel, starts the coin count-up and runs the
	/// ad step after 0.25 s.
	/// </summary>
	public void RateUshide()
	{
		rateUspanel.SetActive(false);
		MissionCompletepanel.SetActive(true);
		StartCoroutine(AddingScoreLevel());
		Invoke("cAds", 0.25f);
	}


	/// <summary>
	/// Same result as RateUshide after opening the store page, and it also stores RateUs 1 so the
	/// prompt is not offered again.
	/// </summary>
	public void RateUsShow()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightgame");
		rateUspanel.SetActive(false);
		MissionCompletepanel.SetActive(true);
		StartCoroutine(AddingScoreLevel());
		Invoke("cAds", 0.25f);
		PlayerPrefs.SetInt("RateUs", 1);
	}

	/// <summary>
	/// A completion interstitial is requested only on every third level, e.g. levels 3, 6 and 9.
	/// </summary>
	void cAds()
	{
	    _ads_manager.Instance._show_admob_Banner_according_deviceSize (AdPosition.BottomRight);
	    if ((MainMenuScripting.currentlevel) % 3 == 0)
		{
			_ads_manager.Instance._level_complete_ads();
		}
	}

	/// <summary>
	/// Counts the reward text up in steps of 5 below 200 coins, or 10 otherwise, every 0.05 s, then
	/// clamps to the exact total. For 23 coins it shows 5, 10, 15, 20, 25, leaves the loop because
	/// 25 &gt; 23, and sets the text to 23. For 0 coins it shows 5 once, then 0.
	/// </summary>
	IEnumerator AddingScoreLevel()
	{
		int shownCoins = 0;
		int TotalScore = MainMenuScripting.currentCoins;
		while (shownCoins <= TotalScore)
		{
			if (TotalScore < 200)
			{
				shownCoins = shownCoins + 5;
				CoinSound.GetComponent<AudioSource>().Play();
			}
			else
			{
				shownCoins = shownCoins + 10;
				CoinSound.GetComponent<AudioSource>().Play();
			}
			RewardText.text = shownCoins.ToString();
			yield return new WaitForSeconds(0.05f);
		}
		if (shownCoins >= TotalScore)
		{
			shownCoins = TotalScore;
			CoinSound.GetComponent<AudioSource>().Stop();
			RewardText.text = shownCoins.ToString();
		}
	}

	/// <summary>
	/// Called through Invoke 0.25 s after pausing; the freeze comes last because Invoke runs on
	/// scaled time and would never fire once timeScale is 0.
	/// </summary>
	void Pause_ads()
	{
        _ads_manager.Instance._show_admob_Banner_according_deviceSize (AdPosition.BottomRight);

        // PauseCounter is already incremented, so the second, fourth and later pauses request an
        // ad.
        if (PauseCounter%2==0)
		{
			_ads_manager.Instance._level_pause_ads();
		}
       

        Time.timeScale = 0;
	}


	public void Buttons(string btnName)
	{
		if (btnName == "Fight")
		{
			BellSound.GetComponent<AudioSource>().Play();

			// The bell plays at once and the enemy starts fighting a quarter second later.
			Invoke("EnemyStartFight", 0.25f);
			FightPanel.SetActive(false);
			Canvas.SetActive(true);
		}
		else if (btnName == "Pause")
		{
			Canvas.SetActive(false);
			MissionPausePanel.SetActive(true);
			PauseCounter++;
			Invoke("Pause_ads", 0.25f);

		} 
		else if (btnName == "Resume")
		{
			Canvas.SetActive(true);
			MissionPausePanel.SetActive(false);
			// Cancelling stops a pending Pause_ads from freezing time again when Resume is pressed
			// within 0.25 s of Pause.
			CancelInvoke("Pause_ads");
			Time.timeScale = 1;
			_ads_manager.Instance._show_admob_Banner(AdPosition.TopLeft);

		} 
		else if (btnName == "Home")
		{
			// Loads build scene 1 and clears the fail counter so fail ads restart their count.
			Application.LoadLevel(1);
			MainMenuScripting.isFirstTime = false;
			MainMenuScripting.FailCounter = 0;

		} 
		else if (btnName == "Retry")
		{
			// Reloading reruns Start, which resets the static fight flags.
			Application.LoadLevel(Application.loadedLevel);
			_ads_manager.Instance._show_admob_Banner(AdPosition.TopLeft);

		} 
		else if (btnName == "Next")
		{
			
				// The next enemy is the current Rvalue2 roll, so EnemyNames needs at least 6
				// entries.
				MainMenuScripting.EnemyName = MainMenuScripting.instance.EnemyNames[Rvalue2];
				MainMenuScripting.currentEnemy = Rvalue2;
				PlayerPrefs.SetInt("LastPlayedLevel", MainMenuScripting.currentlevel);
				MainMenuScripting.currentlevel = MainMenuScripting.currentlevel + 1;
				int level = MainMenuScripting.currentlevel;
				// The reward comes from CoinReward at the new level minus one, e.g. going from
				// level 3 to level 4 reads CoinReward[3] and then sets stamina 0.6, defense 0.4,
				// power 0.65 and LevelValue 0.2.
				MainMenuScripting.currentCoins = MainMenuScripting.instance.CoinReward[MainMenuScripting.currentlevel - 1];
				if (level == 0)
				{
				MainMenuScripting.currentEStamina = 0.4f;
				MainMenuScripting.currentEDefense = 0.3f;
				MainMenuScripting.currentEPower = 0.4f;
				PlayerPrefs.SetFloat("LevelValue", 0.036f);
				}
				else if (level == 1)
				{
				MainMenuScripting.currentEStamina = 0.5f;
				MainMenuScripting.currentEDefense = 0.5f;
				MainMenuScripting.currentEPower = 0.45f;
				PlayerPrefs.SetFloat("LevelValue", 0.036f);
				}
				else if (level == 2)
				{
				MainMenuScripting.currentEStamina = 0.6f;
				MainMenuScripting.currentEDefense = 0.5f;
				MainMenuScripting.currentEPower = 0.45f;
				PlayerPrefs.SetFloat("LevelValue", 0.1f);
				}
				else if (level == 3)
				{
				MainMenuScripting.currentEStamina = 0.5f;
				MainMenuScripting.currentEDefense = 0.7f;
				MainMenuScripting.currentEPower = 0.45f;
				PlayerPrefs.SetFloat("LevelValue", 0.15f);
				}
				else if (level == 4)
				{
				MainMenuScripting.currentEStamina = 0.6f;
				MainMenuScripting.currentEDefense = 0.4f;
				MainMenuScripting.currentEPower = 0.65f;
				PlayerPrefs.SetFloat("LevelValue", 0.2f);
				}
				else if (level == 5)
				{
				MainMenuScripting.currentEStamina = 0.7f;
				MainMenuScripting.currentEDefense = 0.6f;
				MainMenuScripting.currentEPower = 0.45f;
				PlayerPrefs.SetFloat("LevelValue", 0.25f);
				}
				else if (level == 6)
				{
				MainMenuScripting.currentEStamina = 0.65f;
				MainMenuScripting.currentEDefense = 0.48f;
				MainMenuScripting.currentEPower = 0.68f;
				PlayerPrefs.SetFloat("LevelValue", 0.3f);
				}
				else if (level == 7)
				{
				MainMenuScripting.currentEStamina = 0.54f;
				MainMenuScripting.currentEDefense = 0.66f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.35f);
				}
				else if (level == 8)
				{
				MainMenuScripting.currentEStamina = 0.75f;
				MainMenuScripting.currentEDefense = 0.46f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.41f);
				}
				else if (level == 9)
				{
				MainMenuScripting.currentEStamina = 0.85f;
				MainMenuScripting.currentEDefense = 0.65f;
				MainMenuScripting.currentEPower = 0.65f;
				PlayerPrefs.SetFloat("LevelValue", 0.46f);
				}
				else if (level == 10)
				{
				MainMenuScripting.currentEStamina = 0.75f;
				MainMenuScripting.currentEDefense = 0.75f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.51f);
				}
				else if (level == 11)
				{
				MainMenuScripting.currentEStamina = 0.5f;
				MainMenuScripting.currentEDefense = 0.85f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.56f);
				}
				else if (level == 12)
				{
				MainMenuScripting.currentEStamina = 0.85f;
				MainMenuScripting.currentEDefense = 0.6f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.61f);
				}
				else if (level == 13)
				{
				MainMenuScripting.currentEStamina = 0.55f;
				MainMenuScripting.currentEDefense = 0.69f;
				MainMenuScripting.currentEPower = 0.45f;
				PlayerPrefs.SetFloat("LevelValue", 0.67f);
				}
				else if (level == 14)
				{
				MainMenuScripting.currentEStamina = 0.75f;
				MainMenuScripting.currentEDefense = 0.85f;
				MainMenuScripting.currentEPower = 0.75f;
				PlayerPrefs.SetFloat("LevelValue", 0.72f);
				}
				else if (level == 15)
				{
				MainMenuScripting.currentEStamina = 0.85f;
				MainMenuScripting.currentEDefense = 0.58f;
				MainMenuScripting.currentEPower = 0.85f;
				PlayerPrefs.SetFloat("LevelValue", 0.77f);
				}
				else if (level == 16)
				{
				MainMenuScripting.currentEStamina = 0.75f;
				MainMenuScripting.currentEDefense = 0.85f;
				MainMenuScripting.currentEPower = 0.65f;
				PlayerPrefs.SetFloat("LevelValue", 0.835f);
				}
				else if (level == 17)
				{
				MainMenuScripting.currentEStamina = 0.85f;
				MainMenuScripting.currentEDefense = 0.85f;
				MainMenuScripting.currentEPower = 0.85f;
				PlayerPrefs.SetFloat("LevelValue", 0.88f);
				}
				else if (level == 18)
				{
				MainMenuScripting.currentEStamina = 0.9f;
				MainMenuScripting.currentEDefense = 0.9f;
				MainMenuScripting.currentEPower = 0.9f;
				PlayerPrefs.SetFloat("LevelValue", 0.94f);
				}
				else if (level == 19)
				{
				// Level 19 sets all stats to 1 and writes no LevelValue, so the stored value stays
				// as it was; levels above 19 keep the previous enemy stats.
				MainMenuScripting.currentEStamina = 1f;
				MainMenuScripting.currentEDefense = 1f;
				MainMenuScripting.currentEPower = 1f;
				}

			Application.LoadLevel(Application.loadedLevel);
			_ads_manager.Instance._show_admob_Banner(AdPosition.TopLeft);
			
			}
			 else if (btnName == "Revive")
		{

			Revive();

		}
		 else if (btnName == "DontRevive")
		{
			// Declining the revive goes straight to the fail panel and the fail ad step.
			RevivePanel.SetActive(false);
			MissionFailPanel.SetActive(true);
			Invoke("Fail_ads", 0.25f);
		}
		else if (btnName == "TouchToSkip")
		{
			// Swaps the entrance setup for the fight setup: it turns off the entrance cameras,
			// models and crowd and turns on the fight models, fight panel and ring crowd for the
			// current indices.
			instance.EntranceCamE.SetActive(false);
			instance.MainCam.SetActive(true);
			instance.EnemyEntrance.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.SetActive(false);
			instance.PlayerFight.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive(true);
			instance.EnemyFight.transform.GetChild(MainMenuScripting.currentEnemy).gameObject.SetActive(true);
			instance.FightPanel.SetActive(true);
			instance.EntranceCrowd.SetActive(false);
			instance.TouchToSkip.SetActive(false);
			instance.EntranceCamP.SetActive(false);
			instance.PlayerEntrance.transform.GetChild(MainMenuScripting.currentPlayer).gameObject.SetActive(false);
			instance.RingCrowd.SetActive(true);
		}
		else if (btnName == "MoreGames")
		{
			Application.OpenURL(url);
		}
	}

	/// <summary>
	/// Runs once per scene load because of failbool2. It adds to the static FailCounter and
	/// requests an interstitial on every third failure, but only after a first completion and not
	/// on level 1; e.g. counts 3 and 6 qualify.
	/// </summary>
	void Fail_ads()
	{
		
		if (failbool2)
		{
			MainMenuScripting.FailCounter = MainMenuScripting.FailCounter + 1;
			print("failcounter = " + MainMenuScripting.FailCounter);
            _ads_manager.Instance._show_admob_Banner_according_deviceSize (AdPosition.BottomRight);

            if (PlayerPrefs.GetInt("firsttimes") == 1 && MainMenuScripting.FailCounter % 3 == 0 && MainMenuScripting.currentlevel != 1)
			{
				_ads_manager.Instance._level_fail_ads();
			}
			failbool2 = false;
		}
	}

	/// <summary>
	/// Restores the player to half health, e.g. THealth 100 gives CHealth 50. It clears the guard
	/// and halt flags of both fighters so the attack gates open again, and it turns the fail camera
	/// component off in favour of the main camera.
	/// </summary>
	public void Revive()
	{
		isFail = false;
		OneTimeRevive = true;
		PlayerScripting.instance.CHealth = PlayerScripting.instance.THealth / 2;
		FailCam.GetComponent<Camera>().enabled = false;
		MainCam.SetActive(true);
		Canvas.SetActive(true);
		PlayerScripting.instance.gameObject.GetComponent<Animator>().SetBool("isDead", false);
		PlayerScripting.instance.gameObject.GetComponent<Animator>().SetBool("isPS", false);
		PlayerScripting.instance.gameObject.GetComponent<Animator>().SetTrigger("isRevive");
		RevivePanel.SetActive(false);
		EnemyScripting.instance.gameObject.GetComponent<Animator>().SetBool("isFail", false);
		EnemyScripting.instance.gameObject.GetComponent<Animator>().SetBool("isRevive", true);
		PlayerScripting.POG = false;
		PlayerScripting.POnHalt = false;
		EnemyScripting.EOG = false;
		EnemyScripting.EOnHalt = false;
		isFight = true;
        _ads_manager.Instance._show_admob_Banner(AdPosition.TopLeft);
    }
	/// <summary>
	/// Scheduled from the Fight button; it starts the enemy animator and sets the shared fight
	/// flag.
	/// </summary>
	void EnemyStartFight()
	{
		EnemyScripting.instance.GetComponent<Animator>().SetBool("isFight", true);
		isFight = true;
	}

	/// <summary>
	/// Dodge, LK, LP and HP share one gate: no guard, halt or combo state, no enemy special, and
	/// the fight not yet won or lost.
	/// </summary>
	public void Dodge()
	{
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail == false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)
		{
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("Dodge");
		}
	}
	public void LK()
	{
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail == false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)
		{
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("K1");
		}
	}
	public void HK()
	{
		// The heavy kick also needs player health above 5 and an enemy that is neither kicking nor
		// in a combo.
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail == false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.instance.CHealth > 5 && PlayerScripting.isPlayerCombo == false && EnemyScripting.instance.GetComponent<Animator>().GetBool("kick") == false && EnemyScripting.isEnemyCombo == false)
		{
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("K2");
		}
	}
	public void LP()
	{
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail == false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)
		{
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("P1");
		}
	}
	public void HP()
	{
		if (EnemyScripting.EOG == false && EnemyScripting.isEnemyUlti == false && isFail == false && isComp == false && PlayerScripting.POG == false && PlayerScripting.POnHalt == false && PlayerScripting.isPlayerCombo == false)
		{
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("P2");

		}
	}
	/// <summary>
	/// The special needs a full stamina bar; CStamina is set to -60 and isPlayerUlti then blocks
	/// the enemy special in Update.
	/// </summary>
	public void PS()
	{
		if (PStaminaSlider.fillAmount == 1 && PlayerScripting.isPlayerCombo == false && EnemyScripting.isEnemyUlti == false && PlayerScripting.POG == false && isComp == false && isFail == false && EnemyScripting.isEnemyCombo == false && PlayerScripting.POnHalt == false)
		{
			PlayerScripting.isPlayerUlti = true;
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("Ulti");
			PlayerScripting.instance.GetComponent<Animator>().SetInteger("UltiNo", Rvalue2);
			PlayerScripting.instance.CStamina = -60;
			PlayerScripting.instance.GetComponent<Animator>().SetInteger("TauntNo", Rvalue);
		}
	}
	/// <summary>
	/// Checks only that the enemy flag EOG is false, unlike the other attacks.
	/// </summary>
	public void KJ()
	{
		if (EnemyScripting.EOG == false)
		{
			PlayerScripting.isPlayerUlti2 = true;
			PlayerScripting.instance.GetComponent<Animator>().SetTrigger("KJ");
		}
	}

	/// <summary>
	/// Requests a rewarded ad through the ads manager with true; Revive is not called in this
	/// method.
	/// </summary>
	public void Revivade()
	{
		_ads_manager.Instance._show_rewarded_unity_admob(true);
	}
}
