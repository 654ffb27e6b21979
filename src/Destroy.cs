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
	/// Resumes time after the eagle bonus unless the game is paused. It pays EagleScore*50 once (3
	/// eagles give 150) and zeroes the count so the next bonus starts fresh.
	/// </summary>
	public void EagleMessageDestroy(){
		if(!SceneSetup.instance._paused) Time.timeScale = 1;
		GameObject.Find("GameManager").GetComponent<AlertSystem>().DisplayScoreAdder(Vector3.zero, ScoreManager.EagleScore*50, false);
		ScoreManager.Score += ScoreManager.EagleScore*50;
		ScoreManager.EagleScore = 0;
		Destroy(this.gameObject, t);
	}
		
}
