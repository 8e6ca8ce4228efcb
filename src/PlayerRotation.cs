/*
 * Carries a per-instance pause flag, so each attached behaviour has its own copy.
 */
using UnityEngine;

[System.Serializable]
public class PlayerRotation : MonoBehaviour
{
	public bool isPause;
}
