using UnityEngine;

/// <summary>
/// Start and Update are empty, so the component currently has no behaviour.
/// </summary>
public class MuteButton : MonoBehaviour {
	// Use this for initialization
	void Start() {

	}
	
	// Update is called once per frame
	void Update() {
		
	}
}
