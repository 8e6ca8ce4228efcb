using UnityEngine;

[System.Serializable]
public class activatecude : MonoBehaviour
{
	public GameObject cubes;
	public GameObject heli;
	
	// Use this for initialization
	public virtual void  Start ()
	{
		cubes.SetActive (false);
	}
	
	// Update is called once per frame
	public virtual void  Update ()
	{
		if (cubes.activeInHierarchy)
			heli.SetActive (false);
	}
}
