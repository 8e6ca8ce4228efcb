/*
 * Declares only a static isQuit flag, shared across the whole program.
 */
using UnityEngine;

[System.Serializable]
public class Menu : MonoBehaviour
{
	public static bool isQuit;
}
