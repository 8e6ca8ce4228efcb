using UnityEngine;

[System.Serializable]
public class PatrolBehavior : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 2f;
	private int current;
	
	//walk to the current waypoint, turning toward it, and go on to the next one on arrival
	public virtual void  Update ()
	{
		Vector3 toWaypoint = waypoints [current].position - transform.position;
		toWaypoint.y = 0;
		if (toWaypoint.magnitude <= speed * Time.deltaTime) {
			current = (current + 1) % waypoints.Length;
			return;
		}
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.LookRotation (toWaypoint), Time.deltaTime * 9);
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		transform.position = transform.position + toWaypoint.normalized * speed * Time.deltaTime;
	}
}
