using UnityEngine;

public class AutoDestroy : MonoBehaviour {

	public float sec = 1f;
	// Use this for initialization
	void OnEnable () {
		// Runs on each enable; the object is destroyed sec seconds afterwards.
		Destroy(this.gameObject, sec);
	}

	void Hide()
	{
		this.gameObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		
	}
}
