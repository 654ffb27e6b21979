using UnityEngine;

/// <summary>
/// Empty component; holds no state and reacts to nothing.
/// </summary>
public class DifficultyMenu : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
