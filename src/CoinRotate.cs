using UnityEngine;

public class CoinRotate : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Turns 5 degrees per frame, so the speed follows the frame rate.
        transform.Rotate(Vector3.up * 5);
	}
}
