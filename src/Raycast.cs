using UnityEngine;

/// <summary>
/// This holds no state, and both methods are empty.
/// </summary>
public class Raycast : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
