/*
 * Keeps the enemy's shared static flags and records the live enemy in instance when Start runs.
 */
using UnityEngine;

public class EnemyScripting : MonoBehaviour
{

	public static EnemyScripting instance = null;
	public static bool isEnemyUlti;
	public static bool isEnemyCombo;
	public static bool EOG;
	public static bool EOnHalt;

	void Start()
	{
		instance = this;
	}
}
