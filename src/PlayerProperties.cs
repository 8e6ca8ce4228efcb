/*
 * Keeps the player's health in one static float, starting at 100.
 */
using UnityEngine;

[System.Serializable]
public class PlayerProperties : MonoBehaviour
{
	public static float playerHealth = 100;
}
