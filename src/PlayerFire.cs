/*
 * Holds two shared statics: a pause flag and a stage number starting at 1.
 */
using UnityEngine;

[System.Serializable]
public class PlayerFire : MonoBehaviour
{
	public static bool isPause;
	public static int stage = 1;
}
