using UnityEngine;

public class WaittingRotate : MonoBehaviour {

	// Update is called once per frame
	void Update ()
	{
	    // Turns 8 degrees every frame, so the spin speed depends on the frame rate.
	    transform.Rotate(Vector3.back, 8);
	}
}
