/*
 * Each time the object is enabled, a UILabel counts up from 0 to ScoreManager.Stage while a timer
 * drains from Stage at a stage-dependent rate.
 */
using UnityEngine;

public class LabelCountDownScript : MonoBehaviour 
{
	private float myTimer = ScoreManager.Stage;
	float speed = 1;
	bool isEnterNamePopUpShown;

	void OnEnable()
	{
		myTimer = ScoreManager.Stage;
		
		// Stage 5 gives speed 8, Stage 15 gives 14.25, Stage 20 gives 15.
		if(ScoreManager.Stage<=10)
			{ speed = 1.6f * ScoreManager.Stage; }
		else if(ScoreManager.Stage>10 && ScoreManager.Stage<20)
			{ speed = 0.95f * ScoreManager.Stage; }
		else 
			{ speed = 0.75f * ScoreManager.Stage; }
	}

	void Update () 
	{
		if(myTimer>0)
		{
			myTimer -= Time.fixedDeltaTime*speed;
			int lft = (int) myTimer;
			gameObject.GetComponent<UILabel>().text = (ScoreManager.Stage-lft).ToString();
		}
	}
}
