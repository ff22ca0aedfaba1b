/*
 * Each test gets a new instance that first resets the static state shared between tests, sends
 * console output into its own log, and loads the menu and then the fight. The tests then press
 * buttons or call GameManagerScripting methods, advance time with Engine.Step (one frame) or
 * Engine.Run (60 frames a second), and check panel visibility, animator parameters, PlayerPrefs
 * and the logged lines. Scheduled calls are due only after their scaled time passes, so the run
 * lengths decide what has happened when an assertion runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test builds the menu and the fight with the example's scene builder, as the game joins them.
public class FightTests
{
	readonly StringWriter log = new StringWriter();
	readonly GameManagerScripting game;

	public FightTests()
	{
		// Public static bool flags on the player and enemy keep their values from earlier tests,
		// so each is cleared; static fields of other types, such as instance, are left alone.
		foreach (Type type in new[] { typeof(PlayerScripting), typeof(EnemyScripting) })
		{
			foreach (FieldInfo flag in type.GetFields(BindingFlags.Public | BindingFlags.Static))
			{
				if (flag.FieldType == typeof(bool))
				{
					flag.SetValue(null, false);
				}
			}
		}
		// Only these values are reset; other statics that a test changes, such as currentPlayer,
		// currentEPower or Time.timeScale, carry into the tests that run after it.
		PlayerPrefs.DeleteAll();
		MainMenuScripting.currentlevel = 1;
		MainMenuScripting.currentCoins = 50;
		MainMenuScripting.FailCounter = 0;
		GameManagerScripting.PauseCounter = 0;
		// Engine.Log writes to the console, so this log collects every line a test causes,
		// including the ad calls.
		Console.SetOut(log);
		Engine.SceneBuilder = Program.Build;
		// Loading the fight clears the engine's lists, but MainMenuScripting.instance still refers
		// to the menu object, whose EnemyNames and CoinReward a later test reads.
		Load(1);
		Load(2);
		game = GameManagerScripting.instance;
	}

	/// <summary>
	/// LoadLevel only marks the scene as pending; the Step builds it and runs the first Start and
	/// Update.
	/// </summary>
	static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// <summary>
	/// Read on each use, because a reload replaces the player object.
	/// </summary>
	static Animator PlayerAnimator { get { return PlayerScripting.instance.GetComponent<Animator>(); } }

	/// <summary>
	/// Thirty frames pass so the fight has begun; another test checks that isFight is set within
	/// 0.3 seconds of Fight.
	/// </summary>
	void StartFight()
	{
		game.Buttons("TouchToSkip");
		game.Buttons("Fight");
		Engine.Run(0.5f);
	}

	/// <summary>
	/// A knocked-out player is faked through health and flags; after about three seconds the revive
	/// offer shows, and Revive must bring health to 50 and clear the halt flags. A second loss then
	/// goes to the fail panel and raises FailCounter to 1, so the revive is offered only once.
	/// </summary>
	[Fact]
	public void ReviveGivesHalfHealthAndIsUsedOnce()
	{
		StartFight();
		PlayerScripting.instance.CHealth = 0;
		PlayerScripting.POG = EnemyScripting.EOnHalt = true;
		GameManagerScripting.isFail = true;
		Engine.Run(3.1f);
		Assert.True(game.RevivePanel.activeSelf);
		game.Buttons("Revive");
		Engine.Run(3.1f);
		Assert.False(game.RevivePanel.activeSelf);
		Assert.Equal(50, PlayerScripting.instance.CHealth);
		Assert.False(PlayerScripting.POG || EnemyScripting.EOnHalt);
		Assert.True(GameManagerScripting.isFight && game.Canvas.activeSelf);
		GameManagerScripting.isFail = true;
		Engine.Run(4.5f);
		Assert.True(game.MissionFailPanel.activeSelf);
		Assert.Equal(1, MainMenuScripting.FailCounter);
	}

	[Fact]
	public void TauntLineFollowsTauntNo()
	{
		// Expected sound for TauntNo 0 to 5, in order; the last value, 5, expects none to be
		// playing.
		string[] lines = { "TauntComeHere", "Tauntbeatyou", "TauntShh", "TauntComeHere", "Tauntbeatyou", null };
		GameObject[] taunts = { game.TauntComeHere, game.TauntShh, game.Tauntbeatyou };
		Animator enemy = EnemyScripting.instance.GetComponent<Animator>();
		for (int taunt = 0; taunt < lines.Length; taunt++)
		{
			// Every taunt sound is stopped first, so isPlaying shows only what this Play started.
			Array.ForEach(taunts, sound => sound.GetComponent<AudioSource>().Stop());
			enemy.SetInteger("TauntNo", taunt);
			// Playing "T2" runs the OnStateEnter of the behaviour set on that state in Build.
			enemy.Play("T2");
			Assert.Equal(lines[taunt], taunts.FirstOrDefault(sound => sound.GetComponent<AudioSource>().isPlaying)?.name);
		}
	}

	/// <summary>
	/// The kick flag must be set when the "PK" state is entered and cleared when it is left for
	/// "T2".
	/// </summary>
	[Fact]
	public void KickFlagLastsWhileInTheKickState()
	{
		PlayerAnimator.Play("PK");
		Assert.True(PlayerScripting.isPlayerKick);
		PlayerAnimator.Play("T2");
		Assert.False(PlayerScripting.isPlayerKick);
	}

	[Fact]
	public void StartSetsUpTheMatch()
	{
		// Menu choices are set before the fight is reloaded; Music is switched back on right after
		// the load so later tests start with it on.
		PlayerPrefs.SetString("Name", "Rocky");
		MainMenuScripting.EnemyName = "Viktor";
		MainMenuScripting.currentPlayer = 2;
		MainMenuScripting.Flagno = 7;
		MainMenuScripting.currentEPower = 0.9f;
		MainMenuScripting.Music = false;
		GameManagerScripting.isFail = true;
		Time.timeScale = 0;
		Load(2);
		GameManagerScripting match = GameManagerScripting.instance;
		MainMenuScripting.Music = true;
		Assert.Equal("Rocky Viktor", match.PlayerName.text + " " + match.EnemyName.text);
		Assert.Same(match.Flags[7], match.PlayerFlag.sprite);
		Assert.Contains(match.EnemyFlag.sprite, match.Flags);
		Assert.Equal(0.9f, match.EPowerVS.fillAmount);
		// Child 2 of PlayerEntrance is the model for currentPlayer 2.
		Assert.True(match.PlayerEntrance.transform.GetChild(2).gameObject.activeSelf);
		Assert.True(AudioListener.pause);
		Assert.False(GameManagerScripting.isFail);
		// timeScale 0 and isFail true are set before the load to show that the fight's setup
		// resets them.
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("ad: banner TopLeft", log.ToString());
	}

	[Fact]
	public void TouchToSkipSwapsInTheFightModels()
	{
		MainMenuScripting.currentPlayer = 1;
		MainMenuScripting.currentEnemy = 3;
		game.Buttons("TouchToSkip");
		// The fight models come from currentPlayer 1 and currentEnemy 3, while the entrance model
		// and both entrance cameras must be hidden.
		Assert.True(game.PlayerFight.transform.GetChild(1).gameObject.activeSelf && game.EnemyFight.transform.GetChild(3).gameObject.activeSelf);
		Assert.False(game.PlayerEntrance.transform.GetChild(1).gameObject.activeSelf || game.EntranceCamP.activeSelf || game.EntranceCamE.activeSelf);
		Assert.True(game.MainCam.activeSelf && game.FightPanel.activeSelf);
	}

	[Fact]
	public void FightRingsTheBellAndStartsTheEnemy()
	{
		game.Buttons("TouchToSkip");
		game.Buttons("Fight");
		// The bell and the canvas must appear at once, but the fight itself only begins after 0.3
		// seconds (18 frames).
		Assert.True(game.BellSound.GetComponent<AudioSource>().isPlaying && game.Canvas.activeSelf);
		Assert.False(game.FightPanel.activeSelf || GameManagerScripting.isFight);
		Engine.Run(0.3f);
		Assert.True(GameManagerScripting.isFight && EnemyScripting.instance.GetComponent<Animator>().GetBool("isFight"));
	}

	[Fact]
	public void AttacksSetTheirTriggers()
	{
		StartFight();
		game.Dodge();
		game.LK();
		game.HK();
		game.LP();
		game.HP();
		game.KJ();
		// SetTrigger stores true under its name, so GetBool can read each trigger back.
		Assert.All(new[] { "Dodge", "K1", "K2", "P1", "P2", "KJ" }, trigger => Assert.True(PlayerAnimator.GetBool(trigger)));
	}

	/// <summary>
	/// EOG blocks LK and KJ, isFail blocks LP but not KJ, and a player at 5 health cannot use HK.
	/// </summary>
	[Fact]
	public void AttacksAreRefusedWhileTheirConditionsFail()
	{
		StartFight();
		EnemyScripting.EOG = true;
		game.LK();
		game.KJ();
		EnemyScripting.EOG = false;
		GameManagerScripting.isFail = true;
		game.LP();
		Assert.False(PlayerAnimator.GetBool("K1") || PlayerAnimator.GetBool("KJ") || PlayerAnimator.GetBool("P1"));
		game.KJ();
		Assert.True(PlayerAnimator.GetBool("KJ"));
		GameManagerScripting.isFail = false;
		PlayerScripting.instance.CHealth = 5;
		game.HK();
		Assert.False(PlayerAnimator.GetBool("K2"));
	}

	[Fact]
	public void PlayerSpecialNeedsExactlyFullStamina()
	{
		StartFight();
		// A Step runs Update, so each fill change is seen before PS is pressed; 0.99 must not arm
		// the special, and only exactly 1 may.
		game.PStaminaSlider.fillAmount = 0.99f;
		Engine.Step();
		game.PS();
		Assert.False(game.PSB.activeSelf || PlayerAnimator.GetBool("Ulti"));
		game.PStaminaSlider.fillAmount = 1;
		Engine.Step();
		Assert.True(game.PSB.activeSelf && game.StaminaGlow.GetComponent<Animator>().GetBool("isGlow"));
		game.PS();
		Assert.True(PlayerScripting.isPlayerUlti && PlayerAnimator.GetBool("Ulti"));
		// After the special, UltiNo must equal Rvalue2, TauntNo must equal Rvalue, and the
		// player's stamina must have dropped to -60.
		Assert.Equal(new[] { game.Rvalue2, game.Rvalue }, new[] { PlayerAnimator.GetInteger("UltiNo"), PlayerAnimator.GetInteger("TauntNo") });
		Assert.Equal(-60, PlayerScripting.instance.CStamina);
	}

	[Fact]
	public void EnemySpecialFiresAtFullStaminaUnlessThePlayerKicks()
	{
		// The enemy's special waits while the player is kicking and fires on the first frame after
		// the kick ends.
		StartFight();
		game.EStaminaSlider.fillAmount = 1;
		PlayerScripting.isPlayerKick = true;
		Engine.Step();
		Assert.False(EnemyScripting.isEnemyUlti);
		PlayerScripting.isPlayerKick = false;
		Engine.Step();
		Assert.True(EnemyScripting.isEnemyUlti && EnemyScripting.instance.GetComponent<Animator>().GetBool("Ulti"));
	}

	[Fact]
	public void PauseFreezesTimeAndEverySecondPauseShowsAnAd()
	{
		// A scaled time of 0 gives a deltaTime of 0, so while paused Engine.Run cannot bring any
		// wait due. The pause ad appears only on the second pause, when PauseCounter is 2.
		StartFight();
		game.Buttons("Pause");
		Engine.Run(0.3f);
		Assert.True(game.MissionPausePanel.activeSelf && Time.timeScale == 0);
		Assert.DoesNotContain("ad: level pause", log.ToString());
		game.Buttons("Resume");
		Assert.False(game.MissionPausePanel.activeSelf || Time.timeScale == 0);
		game.Buttons("Pause");
		Engine.Run(0.3f);
		Assert.Equal(2, GameManagerScripting.PauseCounter);
		Assert.Contains("ad: level pause", log.ToString());
	}

	[Fact]
	public void LossOffersTheReviveThenCountsTheLossOnce()
	{
		StartFight();
		GameManagerScripting.isFail = true;
		Engine.Run(3.1f);
		Assert.True(game.RevivePanel.activeSelf);
		// Pressing DontRevive twice must still count the loss only once.
		game.Buttons("DontRevive");
		game.Buttons("DontRevive");
		Engine.Run(0.3f);
		Assert.True(game.MissionFailPanel.activeSelf);
		Assert.Equal(1, MainMenuScripting.FailCounter);
	}

	[Fact]
	public void FailAdOnEveryThirdLossAfterAWinButNeverOnLevelOne()
	{
		// Each case is (saved "firsttimes", level, ad expected). FailCounter 2 makes this loss the
		// third, and the log is cleared so only lines from this load count. Only a case with a
		// past win at a level above 1 should show the fail ad.
		foreach ((int won, int level, bool ad) in new[] { (1, 2, true), (0, 2, false), (1, 1, false) })
		{
			PlayerPrefs.SetInt("firsttimes", won);
			MainMenuScripting.currentlevel = level;
			MainMenuScripting.FailCounter = 2;
			log.GetStringBuilder().Clear();
			Load(2);
			GameManagerScripting.instance.Buttons("DontRevive");
			Engine.Run(0.3f);
			Assert.Equal(ad, log.ToString().Contains("ad: level fail"));
		}
	}

	[Fact]
	public void RevivadeAsksForARewardedAd()
	{
		game.Revivade();
		Assert.Contains("ad: rewarded True", log.ToString());
	}

	/// <summary>
	/// Level 3 is odd, so the rate-us panel is skipped. The 50 coins are added to TotalCoins, but
	/// Levels stays 5 because the saved best is higher than this level.
	/// </summary>
	[Fact]
	public void WinAddsTheCoinsAndKeepsTheBestLevel()
	{
		MainMenuScripting.currentlevel = 3;
		PlayerPrefs.SetInt("Levels", 5);
		StartFight();
		GameManagerScripting.isComp = true;
		Engine.Run(5);
		Assert.True(game.MissionCompletepanel.activeSelf);
		Assert.False(game.rateUspanel.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
		Assert.Equal(5, PlayerPrefs.GetInt("Levels"));
		Assert.Equal("50", game.RewardText.text);
		Assert.Contains("ad: level complete", log.ToString());
	}

	[Fact]
	public void CoinCountStepsByFivePastTheRewardThenSnapsBack()
	{
		// After RateUshide the shown count climbs by 5 until it passes 120: 25 steps reach 125,
		// and then it settles back to 120.
		MainMenuScripting.currentCoins = 120;
		game.RateUshide();
		List<string> shown = new List<string> { game.RewardText.text };
		for (int frame = 0; frame < 120; frame++)
		{
			Engine.Step();
			if (shown.Last() != game.RewardText.text)
			{
				shown.Add(game.RewardText.text);
			}
		}
		Assert.Equal(Enumerable.Range(1, 25).Select(step => (step * 5).ToString()).Append("120"), shown);
	}

	/// <summary>
	/// Level 2 is even and RateUs has not been saved, so the rate-us panel shows first and the
	/// coins are added then. Once RateUs is 1, a reload goes straight to the completion panel. The
	/// log covers the whole test and never shows the complete ad.
	/// </summary>
	[Fact]
	public void RateUsComesFirstOnEvenLevelsUntilRatedAndCoinsAreAddedOnce()
	{
		MainMenuScripting.currentlevel = 2;
		GameManagerScripting.isComp = true;
		Engine.Run(4);
		Assert.True(game.rateUspanel.activeSelf);
		Assert.False(game.MissionCompletepanel.activeSelf);
		Assert.Equal(50, PlayerPrefs.GetInt("TotalCoins"));
		PlayerPrefs.SetInt("RateUs", 1);
		Load(2);
		GameManagerScripting.isComp = true;
		Engine.Run(3.1f);
		Assert.True(GameManagerScripting.instance.MissionCompletepanel.activeSelf);
		Assert.DoesNotContain("ad: level complete", log.ToString());
	}

	[Fact]
	public void RateUsShowOpensTheStoreAndRemembersIt()
	{
		game.rateUspanel.SetActive(true);
		game.RateUsShow();
		// The store address is opened, and RateUs is saved as 1 so the prompt is skipped later.
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.fightgame", log.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Assert.True(game.MissionCompletepanel.activeSelf);
		Assert.False(game.rateUspanel.activeSelf);
	}

	[Fact]
	public void NextLoadsTheNextLevelFromItsTable()
	{
		MainMenuScripting.currentlevel = 4;
		// From level 4, the next level is 5, with CoinReward[4] (90) coins, enemy stamina 0.7 and
		// a saved LevelValue of 0.25; the new scene loads only on the next Step. From level 18,
		// enemy power must reach 1 while LevelValue stays 0.25.
		game.Buttons("Next");
		Assert.Equal(MainMenuScripting.instance.EnemyNames[game.Rvalue2], MainMenuScripting.EnemyName);
		Assert.Equal(game.Rvalue2, MainMenuScripting.currentEnemy);
		Assert.Equal(5, MainMenuScripting.currentlevel);
		Assert.Equal(MainMenuScripting.instance.CoinReward[4], MainMenuScripting.currentCoins);
		Assert.Equal(0.7f, MainMenuScripting.currentEStamina);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("LevelValue"));
		Assert.Equal(4, PlayerPrefs.GetInt("LastPlayedLevel"));
		Engine.Step();
		Assert.NotSame(game, GameManagerScripting.instance);
		MainMenuScripting.currentlevel = 18;
		GameManagerScripting.instance.Buttons("Next");
		Assert.Equal(1f, MainMenuScripting.currentEPower);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("LevelValue"));
	}

	[Fact]
	public void RetryReloadsTheFightWithItsFlagsReset()
	{
		// Retry must reload scene 2 with a new manager and isFail cleared.
		GameManagerScripting.isFail = true;
		game.Buttons("Retry");
		Engine.Step();
		Assert.NotSame(game, GameManagerScripting.instance);
		Assert.Equal(2, Application.loadedLevel);
		Assert.False(GameManagerScripting.isFail);
	}

	[Fact]
	public void HomeLoadsTheMenuAndClearsTheFailCount()
	{
		// Home must load the menu (scene 1) and reset FailCounter to 0.
		MainMenuScripting.FailCounter = 2;
		game.Buttons("Home");
		Engine.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(0, MainMenuScripting.FailCounter);
	}

	[Fact]
	public void MoreGamesOpensTheSetAddress()
	{
		// MoreGames must open the manager's url field.
		game.Buttons("MoreGames");
		Assert.Contains("open " + game.url, log.ToString());
	}
}
