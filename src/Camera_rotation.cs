using UnityEngine;

/// <summary>
/// Turns this object to face the target camera every frame.
/// </summary>
public class Camera_rotation : MonoBehaviour {

	public Camera target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 direction = target.transform.position - transform.position;
		transform.rotation = Quaternion.LookRotation(direction);
	}
}
