/*
 * Turns this object's local rotation by dragging. In the Windows editor it reads the mouse axes
 * while the left button is held, and on other platforms it reads the first touch's movement for
 * the frame. Input only counts when the pointer is inside a screen rectangle built in Start. Each
 * frame the drag is added to yaw and pitch totals, which are clamped and turned into quaternions
 * applied on top of the rotation captured in Start.
 */
using UnityEngine;
///<summary>
///Camera control: drag with the mouse in the editor or with a touch on the device to rotate the view.
///</summary>
[System.Serializable]
public class MouseLock : MonoBehaviour
{
	public enum RotationAxes
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 0.5f;
	public float sensitivityY = 0.5f;
	public float minimumX = -360;
	public float maximumX = 360;
	public float minimumY = -20;
	public float maximumY = 20;
	/// <summary>
	/// Yaw and pitch totals in degrees, kept within the minimum/maximum pairs by ClampAngle; they
	/// are offsets from originalRotation, not world angles.
	/// </summary>
	public float rotationX = 0;
	public float rotationY = 0;
	public Quaternion originalRotation;
	Rect rectRotate;
	
	public virtual void  Update ()
	{
		if (Application.platform == RuntimePlatform.WindowsEditor) { 
			// The if/else chain below has no braces around it, so it is the whole body of this
			// test; without the button, or outside the rectangle, nothing changes.
			if (rectRotate.Contains (Input.mousePosition) && Input.GetMouseButton (0))
				
				if (axes == RotationAxes.MouseXAndY) {
					rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
					rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
					rotationX = ClampAngle (rotationX, minimumX, maximumX);
					rotationY = ClampAngle (rotationY, minimumY, maximumY);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
					// Yaw is composed before pitch, so the pitch turns about the already-yawed
					// right axis.
					transform.localRotation = originalRotation * xQuaternion * yQuaternion;
				} else if (axes == RotationAxes.MouseX) {
					rotationX += Input.GetAxis ("Mouse X") * sensitivityX;
					rotationX = ClampAngle (rotationX, minimumX, maximumX);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					transform.localRotation = originalRotation * xQuaternion;
				} else {
					rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
					rotationY = ClampAngle (rotationY, minimumY, maximumY);
					// A turn of -rotationY about right equals a turn of rotationY about -right, as
					// used in the combined mode.
					Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
					transform.localRotation = originalRotation * yQuaternion;
				}
		} else {
			if (Input.touchCount > 0 && rectRotate.Contains (Input.GetTouch (0).position))
				
				if (axes == RotationAxes.MouseXAndY) {
					// Touch delta is in pixels for this frame, so at sensitivity 0.5 a 20-pixel
					// swipe adds 10 degrees.
					rotationX += Input.GetTouch (0).deltaPosition.x * sensitivityX;
					rotationY += Input.GetTouch (0).deltaPosition.y * sensitivityY;
					rotationX = ClampAngle (rotationX, minimumX, maximumX);
					rotationY = ClampAngle (rotationY, minimumY, maximumY);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					Quaternion yQuaternion = Quaternion.AngleAxis (rotationY, -Vector3.right);
					transform.localRotation = originalRotation * xQuaternion * yQuaternion;
				} else if (axes == RotationAxes.MouseX) {
					rotationX += Input.GetTouch (0).deltaPosition.x * sensitivityX;
					rotationX = ClampAngle (rotationX, minimumX, maximumX);
					Quaternion xQuaternion = Quaternion.AngleAxis (rotationX, Vector3.up);
					transform.localRotation = originalRotation * xQuaternion;
				} else {
					rotationY += Input.GetTouch (0).deltaPosition.y * sensitivityY;
					rotationY = ClampAngle (rotationY, minimumY, maximumY);
					Quaternion yQuaternion = Quaternion.AngleAxis (-rotationY, Vector3.right);
					transform.localRotation = originalRotation * yQuaternion;
				}
		}
	}
	
	public virtual void  Start ()
	{
		// Make the rigid body not change rotation
		if (rigidbody)
			rigidbody.freezeRotation = true;
		originalRotation = transform.localRotation;
		// With a 1000-pixel screen this gives x 300 and width 850, so every point from x 300
		// rightward, at any height, accepts drags.
		rectRotate = new Rect (Screen.width * 0.3f, 0, Screen.width - Screen.width * 0.15f, Screen.height);
	}
	
	/// <summary>
	/// Shifts the angle by a single 360 step when it is beyond ±360, then clamps it: 370 becomes
	/// 10, and with limits -20..20 a value of 25 becomes 20.
	/// </summary>
	public virtual float  ClampAngle (float angle, float min, float max)
	{
		if (angle < -360f)
			angle += 360f;
		if (angle > 360f)
			angle -= 360f;
		return Mathf.Clamp (angle, min, max);
	}
}
