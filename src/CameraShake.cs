using UnityEngine;

public class CameraShake : MonoBehaviour 
{

    private Vector3 originPosition;
    private Quaternion originRotation;
    public float shake_decay;
    public float shake_intensity;
	float duration = 0.2f;
	float magnitude = 1f;
    public Vector3 DefaultPosition;

	// Use this for initialization

	void Start() 
    {
	   
        // Records the starting position once, so later code can return here.
        DefaultPosition = this.gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
    {

	}
	
	void Shake ()
	{
		
	}
}
