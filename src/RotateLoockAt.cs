using UnityEngine;

public class RotateLoockAt : MonoBehaviour {

	public Transform target;
	
	public float damping = 100000.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 targetDir = target.position - transform.position;
		targetDir.y = 0;
		Quaternion curr = Quaternion.LookRotation(targetDir);
		// Slerp clamps t to 1, so this damping makes each turn finish at once.
		transform.rotation = Quaternion.Slerp (transform.rotation,curr,Time.deltaTime*damping);
	}
}
