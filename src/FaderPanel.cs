using UnityEngine;
using System;
// The FaderPanel class is used for transitions between the scenes.
public class FaderPanel : MonoBehaviour {
	[SerializeField]
	private AudioClip buttonSound;
	private UISprite faderSprite;
	private string actionToDo;
	private MainMenu mainMenuScript;
	// to set values initially.
	void Awake() {
		faderSprite = transform.FindChild("FD_Sprite").GetComponent<UISprite>();
		mainMenuScript = transform.parent.FindChild("MainMenuPanel").GetComponent<MainMenu>();
		// The fader starts fully transparent at once, so nothing is hidden on load.
		TweenAlpha.Begin(faderSprite.gameObject, 0f, 0f);
	}
	
	// to fade out the screen
	public void FadeOut_Screen(float time, string actionToDo) {
		this.actionToDo = actionToDo;
		TweenAlpha t = TweenAlpha.Begin(faderSprite.gameObject, time, 0f);
		t.from = 1f;
		EventDelegate.Add(t.onFinished, FadeOutComplete);
		if (actionToDo.Equals("StartGame")) {
			NGUITools.PlaySound(buttonSound);
		}
	}
	
	// checks what action should be tackled after fadeout
	void FadeOutComplete() {
		if (actionToDo.Equals("StartGame")) {
			mainMenuScript.StartTheGame();
		}
		// Clearing the action after use keeps a later fade from running it again.
		actionToDo = null;
	}
}
