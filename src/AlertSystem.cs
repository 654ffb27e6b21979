/*
 * Shows short-lived NGUI feedback: floating "+score" labels, side warnings, the eagle bonus panel
 * and the stage banner. Positions in the gameplay camera are carried over to the UI camera through
 * screen space. Each instance is parented under GamePlayPanel, which is found through the object
 * tagged "UI". DisplayEagleScore freezes time, and Destroy.EagleMessageDestroy later unfreezes it
 * and pays the bonus.
 */
using UnityEngine;

public class AlertSystem : MonoBehaviour {

	public GameObject addScore;
	public GameObject displayWarning;
	public GameObject displayEagleScore;
	public UILabel StageLabel;

	public string[] warningSprites;

	private Camera UICam;
	private GameObject _addScore;

	void Start () {
	
		// The UI camera is the child named "Camera" under the object tagged "UI".
		UICam = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Camera").GetComponent<Camera>();
		StageLabel.alpha = 0;
	}

	public void Reset(){

		StageLabel.alpha = 0;
		StageLabel.GetComponent<TweenScale>().enabled = false;
		StageLabel.GetComponent<TweenAlpha>().enabled = false;
		// The tagged search returns an array, so when no warnings exist the loop does nothing.
		if(GameObject.FindGameObjectsWithTag("GUIWarning") != null)
			foreach (GameObject x in GameObject.FindGameObjectsWithTag("GUIWarning")){
			Destroy(x);
		}
	}
	
	void Update () {
	}

	/// <summary>
	/// The addScore prefab itself is edited before it is instanced, so the copy inherits the label
	/// text and tween endpoints.
	/// </summary>
	public void DisplayScoreAdder(Vector3 _startPosition, int score, bool startFromPosition){

		addScore.GetComponent<UILabel>().text = "+"+score.ToString();
		addScore.GetComponent<TweenPosition>().worldSpace = true;

		if(startFromPosition){
			// The position is projected to the screen by the main camera and back into the world
			// by the UI camera, so the label starts over the enemy.
			addScore.GetComponent<TweenPosition>().from = UICam.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(_startPosition));
		}
		else{
			addScore.GetComponent<TweenPosition>().from = UICam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0));
		}

		// Every label flies toward the top-left corner, at viewport (0.05, 0.95).
		addScore.GetComponent<TweenPosition>().to = UICam.ViewportToWorldPoint(new Vector3(0.05f, 0.95f, 0));

		_addScore = Instantiate(addScore, Vector3.zero, Quaternion.identity) as GameObject;
		_addScore.transform.parent = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Panels").FindChild("GamePlayPanel");
		_addScore.transform.localScale = new Vector3(1.5f, 1.5f, 1.0f);
		return;
	}

	public void DisplayWarning(bool left, int type){

		// warningSprites is indexed by type. Types 2 and 3 turn off the spin tween, and every
		// other type turns it on.
		displayWarning.transform.FindChild("Item").GetComponent<UISprite>().spriteName = warningSprites[type];

		if(type == 2 || type == 3){
			displayWarning.transform.FindChild("Item").GetComponent<TweenRotation>().enabled = false;
		}
		else{
			displayWarning.transform.FindChild("Item").GetComponent<TweenRotation>().enabled = true;
		}

		GameObject g;
		if(left)
		{
			// Left warnings sit at viewport x 0.05 and right warnings at x 0.95, both at height
			// 0.65.
			g = Instantiate(displayWarning, UICam.ViewportToWorldPoint(new Vector3(0.05f, 0.65f, 0)), Quaternion.identity) as GameObject;
			
		}
		else{
			g = Instantiate(displayWarning, UICam.ViewportToWorldPoint(new Vector3(0.95f, 0.65f, 0)), Quaternion.identity) as GameObject;
		}
		
		g.transform.parent = GameObject.FindGameObjectWithTag("UI").transform.FindChild("Panels").FindChild("GamePlayPanel");

		if(left)
		{
			// The negative x scale mirrors the left warning, and the tween grows it from a size of
			// 0.08 to 0.1.
			g.GetComponent<TweenScale>().from = new Vector3(-0.08f, 0.08f, 1.0f);
			g.GetComponent<TweenScale>().to = new Vector3(-0.1f, 0.1f, 1.0f);
		}
		else{

			g.GetComponent<TweenScale>().from = new Vector3(0.08f, 0.08f, 1.0f);
			g.GetComponent<TweenScale>().to = new Vector3(0.1f, 0.1f, 1.0f);
		}

		// Each warning removes itself after 2 seconds.
		Destroy(g,2);

	}

	public void DisplayEagleScore(){
		
		// Gameplay stays frozen until EagleMessageDestroy sets timeScale back to 1.
		Time.timeScale = 0;
		GameObject g = Instantiate(displayEagleScore, Camera.main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0)), Quaternion.identity) as GameObject;
		
		g.transform.parent = Camera.main.transform;
		g.transform.localScale = Vector3.one;
		
		g.transform.FindChild("Sprite").gameObject.GetComponent<TweenAlpha>().PlayForward();	
		g.transform.FindChild("Label").gameObject.GetComponent<UILabel>().alpha = 0; // don't show the text until image appears
		// 3 eagles read "X  3 = 150", the payout in EagleMessageDestroy.
		g.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = "X  "+ScoreManager.EagleScore+" = "+(ConstantsScript.EagleScore*ScoreManager.EagleScore).ToString();
	}

	public void DisplayStage(){

		StageLabel.alpha = 1;
		// There is no space before the number, so stage 3 reads "STAGE3".
		StageLabel.text = "STAGE"+ScoreManager.Stage.ToString();
			
		StageLabel.GetComponent<TweenScale>().enabled = true;
		StageLabel.GetComponent<TweenAlpha>().enabled = true;
		
		// Resetting both tweens lets a repeat call replay the banner from the start.
		StageLabel.GetComponent<TweenScale>().ResetToBeginning();
		StageLabel.GetComponent<TweenAlpha>().ResetToBeginning();
		
		StageLabel.GetComponent<TweenScale>().PlayForward();
	}

}
