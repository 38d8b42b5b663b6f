using UnityEngine;

/// <summary>
/// Turns the player with the mouse: yaw freely, pitch within a range. Stun kicks the view up, and
/// the kick eases back within about half a second (the rifle's recoil).
/// </summary>
public class MouseLooking : MonoBehaviour {

	float sensitivityX = 1f;
	float sensitivityY = 1f;
	float minimumY = -60f;
	float maximumY = 60f;

	float rotationX;
	float rotationY;
	float kick;
	Quaternion originalRotation;

	void Start ()
	{
		originalRotation = transform.localRotation;
	}

	void Update ()
	{
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * sensitivityY, minimumY, maximumY);
		kick = Mathf.Lerp(kick, 0f, Time.deltaTime * 10f);
		transform.localRotation = originalRotation * Quaternion.Euler(-(rotationY + kick), rotationX, 0f);
	}

	public void Stun(float degrees)
	{
		kick += degrees;
	}
}
