using UnityEngine;

public class Destroy : MonoBehaviour {

	public float t;

	void Start () {
	
	}
	
	void Update () {
	
	}

	public void DestroyMe(){
		Destroy(this.gameObject, t);
	}

	/// <summary>
	/// Resumes time after the eagle bonus unless the game is paused. It pays EagleScore per eagle
	/// once (3 eagles give 150) and zeroes the count so the next bonus starts fresh.
	/// </summary>
	public void EagleMessageDestroy(){
		if(!SceneSetup.instance._paused) Time.timeScale = 1;
		GameObject.Find("GameManager").GetComponent<AlertSystem>().DisplayScoreAdder(Vector3.zero, ScoreManager.EagleScore*ConstantsScript.EagleScore, false);
		ScoreManager.Score += ScoreManager.EagleScore*ConstantsScript.EagleScore;
		ScoreManager.EagleScore = 0;
		Destroy(this.gameObject, t);
	}
		
}
