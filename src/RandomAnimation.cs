/*
 * Plays a firing sequence on two sprite animations. The first animation plays once and fires two
 * short-lived bullets part way through, then the second is restarted as a loop. A flag stops
 * PlayAnimation from starting a new run while one is in progress. The other two coroutines replay
 * the animations endlessly at random intervals.
 */
using UnityEngine;
using System.Collections;

public class RandomAnimation : MonoBehaviour {

    public UI2DSpriteAnimation myAnim1, myAnim2;
	public Transform Bullet_SP1,Bullet_SP2;
	public GameObject bulletPrefab;

    float myAnim1Duration, myAnim2Duration;
	int count1,rand1;
	GameObject bullet1,bullet2;
	public Transform bullet1SpawnPos,bullet2SpwanPos;
	bool coroutineCompleted = true;
	
	// Use this for initialization
	void Start () {
        // Duration in seconds is frame count divided by frame rate; 12 frames at 24 fps gives 0.5
        // s.
        myAnim1Duration = (float)myAnim1.frames.Length / myAnim1.framesPerSecond;
        myAnim2Duration = (float)myAnim2.frames.Length / myAnim2.framesPerSecond;
		
        PlayAnimation();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void PlayAnimation() {
		if(coroutineCompleted)
			StartCoroutine("PlayMyAnimation");
	}

    IEnumerator PlayMyAnimation() {
		coroutineCompleted = false;
		if(myAnim2.isPlaying) {
			myAnim2.loop = false;
			myAnim2.enabled = false;
        }
		myAnim1.Play();
		Debug.Log(myAnim1Duration);
		// Bullets appear 40% of the way into the first animation, and the loop resumes after the
		// remaining 60%. With 0.5 s, they fire at 0.2 s and the loop restarts at 0.5 s.
		yield return new WaitForSeconds(myAnim1Duration*0.4f);
		bullet1 = Instantiate(bulletPrefab,bullet1SpawnPos.position,bullet1SpawnPos.rotation) as GameObject;
		bullet1.transform.parent = transform;
		bullet1.transform.localScale = new Vector3(0.1f,0.1f,0);
		bullet1.rigidbody2D.AddForce(bullet1.transform.right*50);
		// Each bullet is destroyed two seconds after it spawns.
		Destroy(bullet1,2);
		bullet2 = Instantiate(bulletPrefab,bullet2SpwanPos.position,bullet2SpwanPos.rotation) as GameObject;
		bullet2.transform.parent = transform;
		bullet2.transform.localScale = new Vector3(0.1f,0.1f,0);
		bullet2.rigidbody2D.AddForce(bullet2.transform.right*50);
		Destroy(bullet2,2);
		yield return new WaitForSeconds(myAnim1Duration*0.6f);
		myAnim2.ResetToBeginning();
		myAnim2.loop = true;
		myAnim2.enabled = true;
		myAnim2.Play();
		coroutineCompleted = true;
    }

	IEnumerator MyRandomAnimation1() {
		myAnim2.Play();
        // Each run restarts itself, so the chain never ends on its own.
        yield return new WaitForSeconds(Random.Range(myAnim2Duration + 1, myAnim2Duration + 3));
        StartCoroutine("MyRandomAnimation1");
	}
	
	IEnumerator MyRandomAnimation2() {
		myAnim1.Play();
		myAnim2.Play();
		yield return new WaitForSeconds(Random.Range(2,6));
		StartCoroutine("MyRandomAnimation2");
	}
	
	void Intro_Bullet_Shoot() {
		GameObject bullet = Instantiate(bulletPrefab,Bullet_SP1.position,Bullet_SP1.rotation) as GameObject;
		Destroy(bullet,3);
		bullet = Instantiate(bulletPrefab,Bullet_SP2.position,Bullet_SP2.rotation) as GameObject;
		Destroy(bullet,3);
	}
}
