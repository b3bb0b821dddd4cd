using UnityEngine;

public class rotateTheseBalls : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		// Turns 2 degrees per frame, so speed follows frame rate: 120 degrees per second at 60
		// fps.
		transform.Rotate (Vector3.up * 2);
	}
}
