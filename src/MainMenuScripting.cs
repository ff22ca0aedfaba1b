using UnityEngine;

public class MainMenuScripting : MonoBehaviour
{

	public static MainMenuScripting instance = null;
	// The menu's choices for the next fight; they keep their values across scene loads.
	public static int currentlevel = 1;
	public static int currentPlayer;
	public static int currentEnemy;
	public static int currentCoins = 50;
	public static int Flagno;
	public static int FailCounter;
	public static bool Music = true;
	public static bool isFirstTime = true;
	public static string EnemyName = "Bruno";
	public static float currentPStamina = 0.5f;
	public static float currentPDefense = 0.5f;
	public static float currentPPower = 0.5f;
	public static float currentEStamina = 0.5f;
	public static float currentEDefense = 0.5f;
	public static float currentEPower = 0.45f;

	public string[] EnemyNames = { "Bruno", "Viktor", "Dante", "Kenji", "Marco", "Ivan" };
	// The coins that each level gives; level N gives CoinReward[N - 1].
	public int[] CoinReward = { 50, 60, 70, 80, 90, 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200, 220, 240, 260, 300 };

	void Start()
	{
		instance = this;
	}
}
