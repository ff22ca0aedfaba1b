/*
 * Keeps the player's static move flags and this fight's health and stamina; Start publishes the
 * live player as instance, which the tests read.
 */
using UnityEngine;

public class PlayerScripting : MonoBehaviour
{

	public static PlayerScripting instance = null;
	public static bool isPlayerKick;
	public static bool isPlayerUlti;
	public static bool isPlayerUlti2;
	public static bool isPlayerCombo;
	public static bool POG;
	public static bool POnHalt;
	public float THealth = 100;
	public float CHealth = 100;
	public float CStamina;

	void Start()
	{
		instance = this;
	}
}
