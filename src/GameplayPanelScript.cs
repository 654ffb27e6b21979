using UnityEngine;
//this class is used to handle the ingame screen
public class GameplayPanelScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//this function is called when pause button is clicked in the bottom right corner of the screen.
	public void pauseClicked() {
		// The screen is marked as paused before gamePaused runs, so its handlers see the paused
		// state.
		SceneSetup.instance.currentScreen = GameScreen._Paused;
		SceneSetup.instance.gamePaused(true);
	}
}
