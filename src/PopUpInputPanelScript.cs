/*
 * Name entry popup. The OK button's collider is disabled each time the panel opens and enabled
 * once the label has text. OK stores the text as the leaderboard name, and either OK or the cross
 * hides the panel.
 */
using UnityEngine;

public class PopUpInputPanelScript : MonoBehaviour {

	public UILabel inputString;
	public BoxCollider okButtonCollider;

	void OnEnable() {
		okButtonCollider.enabled = false;	
	}
	
	// Update is called once per frame
	void Update () {

		if(inputString.text != string.Empty)
			okButtonCollider.enabled = true;
	
	}
	
	public void onOkButtonClicked() {
		SceneSetup.playerNameLeaderBoard = inputString.text;
		enableDisablePopUpInputPanel(false);
	}
	
	public void enableDisablePopUpInputPanel(bool toEnable) {
		gameObject.SetActive(toEnable);
	}
	
	public void crossButtonClicked(){
		enableDisablePopUpInputPanel(false);
	}

}
