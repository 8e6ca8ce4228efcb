/*
 * Moves the camera in a straight line from the CameraWaypoint1 position to CameraWaypoint2 once
 * the on-screen button is pressed.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CameraMove : MonoBehaviour
{
	public float speed;

	public Vector3[] waypoint;

	private bool isTrigger;

	private float startTime;

	private float journeyLength;

	public CameraMove()
	{
		speed = 1f;
	}

	public virtual void Start()
	{
		// Start replaces any inspector-set waypoints with the two scene objects' positions, so
		// both objects must exist in the scene.
		waypoint = new Vector3[2];
		waypoint[0] = GameObject.Find("CameraWaypoint1").transform.position;
		waypoint[1] = GameObject.Find("CameraWaypoint2").transform.position;
	}

	public virtual void Update()
	{
		if (isTrigger)
		{
			// Moves at speed units a second from the press and stops at waypoint[1].
			float fracJourney = Mathf.Clamp((Time.time - startTime) * speed / journeyLength, 0, 1);
			transform.position = waypoint[0] + (waypoint[1] - waypoint[0]) * fracJourney;
		}
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(Screen.width * 0.1f, Screen.height * 0.1f, Screen.width * 0.1f, Screen.height * 0.05f), "Move Camera"))
		{
			isTrigger = true;
			startTime = Time.time;
			// Fixed at press time; a later press restarts the move from waypoint[0].
			journeyLength = Vector3.Distance(waypoint[0], waypoint[1]);
		}
	}
}
