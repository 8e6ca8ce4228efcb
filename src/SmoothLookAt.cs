using UnityEngine;
///<summary>
///Chase camera that sweeps back and forth around the target.
///The mouse scroll wheel or a two finger pinch changes the distance to the target.
///</summary>
[System.Serializable]
[AddComponentMenu("Camera-Control/Key Mouse Orbit")]
public class SmoothLookAt : MonoBehaviour
{
	public Transform target;
	public float distanceMin = 10;
	public float distanceMax = 15;
	public float distanceInitial = 12.5f;
	public float scrollSpeed = 1.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -40;
	public int yMaxLimit = 80;
	float x = 112.7344f;
	float y = 486.6357f;
	float distanceCurrent;
	public float startTime;
	public Vector2 startPos;
	
	// new left and right check variable

	public bool left;
	public bool right;

	public bool upperLeft;
	public bool upperRight;

	public Matrix4x4 calibrationMatrix;
	
	public virtual void  Start ()
	{
		calibrateAccelerometer ();
		right = true;
		left = false;

		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		distanceCurrent = distanceInitial;
		Invoke ("acb", 0);
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	public virtual void  Update ()
	{
		Time.timeScale = 1f;
	}
	
	public virtual void  SetTrue ()
	{
		right = false;
		left = true;
	}
	
	public virtual void  SetFalse ()
	{
		right = true;
		left = false;
	}
	
	public virtual void  LateUpdate ()
	{
		
		if (!Menu.isQuit && target) {

			if (right) {
				x = x + 0.25f;
				print ("Value of x  = " + x);
				if (x >= 30)
					Invoke ("SetTrue", 1);
				
			} else if (left) {
				x = x - 0.25f;
				
				print ("Value of x  = " + x);
				
				if (x <= 0)
					Invoke ("SetFalse", 1);
				
			}

			// news cod to controll mouse scroll to set camera position projection far or near
			distanceCurrent += -Input.GetAxis ("Mouse ScrollWheel") * scrollSpeed;
			
		
			
			// If there are two touches on the device...
			
			if (Input.touchCount > 1) {
				
				// Store both touches.
				var touchZero = Input.GetTouch (0);
				var touchOne = Input.GetTouch (1);
				
				// Find the position in the previous frame of each touch.
				var touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				var touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
				
				// Find the magnitude of the vector (the distance) between the touches in each frame.
				float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				
				float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
				
				// Find the difference in the distances between each frame.
				float deltaMagnitudeDiff = (touchDeltaMag - prevTouchDeltaMag) / 2;
				
				distanceCurrent -= deltaMagnitudeDiff;
				
				
			}

			distanceCurrent = Mathf.Clamp (distanceCurrent, distanceMin, distanceMax);
			y = ClampAngle (y, yMinLimit, yMaxLimit);
			Quaternion rotation = Quaternion.Euler (y, x, 0);
			Vector3 position = rotation * new Vector3 (0.0f, 0.0f, -distanceCurrent) + target.position;
			transform.rotation = rotation;
			transform.position = position;

		}
	}
	
	public static float  ClampAngle (float angle, float min, float max)
	{
		
		if (angle < -180)
			angle += 360;
		if (angle > 180)
			angle -= 360;
		
		return Mathf.Clamp (angle, min, max);
	}
	
	public virtual void  calibrateAccelerometer ()
	{
		Vector3 accelerator = iPhoneInput.acceleration;
		Quaternion R = Quaternion.FromToRotation (new Vector3 (352.1544f, 0, 0), accelerator);
		Matrix4x4 T = Matrix4x4.TRS (Vector3.zero, R, new Vector3 (1, 1, 1));
		calibrationMatrix = T.inverse;
	}
	
	public virtual Vector3  getAccelerometer (Vector3 accelerator)
	{
		return calibrationMatrix.MultiplyVector (accelerator);
	}
}
