using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Each test builds the menu and the fight with the example's scene builder, as the game joins them.
public partial class FightTests
{
	readonly StringWriter log = new StringWriter();
	readonly GameManagerScripting game;

	public FightTests()
	{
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
		PlayerPrefs.DeleteAll();
		MainMenuScripting.currentlevel = 1;
		MainMenuScripting.currentCoins = 50;
		MainMenuScripting.FailCounter = 0;
		GameManagerScripting.PauseCounter = 0;
		Console.SetOut(log);
		Engine.SceneBuilder = Program.Build;
		Load(1);
		Load(2);
		game = GameManagerScripting.instance;
	}

	static void Load(int scene)
	{
		Application.LoadLevel(scene);
		Engine.Step();
	}

	static Animator PlayerAnimator { get { return PlayerScripting.instance.GetComponent<Animator>(); } }

	void StartFight()
	{
		game.Buttons("TouchToSkip");
		game.Buttons("Fight");
		Engine.Run(0.5f);
	}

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
}
