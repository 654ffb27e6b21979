/*
 * Loops a cloud leftward. It tweens from its starting local position to x -25, then snaps back and
 * starts again.
 */
using UnityEngine;

public class CloudAnimator : MonoBehaviour {
	Vector3 orgPos,tarPos;
	float cloudMoveTime;

	void Awake () {
		orgPos = transform.localPosition;
		tarPos = new Vector3(-25, transform.localPosition.y, transform.localPosition.z);
		ResetMoveTimer();
	}

	void Start () {
		MoveCloud();
	}

	void MoveCloud () {
		TweenPosition tp = TweenPosition.Begin(this.gameObject, cloudMoveTime, tarPos);
		EventDelegate.Add( tp.onFinished, CloudTranslateFinished);
	}

	void ResetMoveTimer(){
		// Only objects named cloud_1 or cloud_2 get a duration; any other name keeps 0. The
		// integer Random.Range excludes its maximum, so the values are 40 to 59 and 50 to 69.
		if(gameObject.name.Equals("cloud_1"))
			cloudMoveTime = Random.Range(40, 60);
		else if(gameObject.name.Equals("cloud_2"))
			cloudMoveTime = Random.Range(50, 70);
	}

	void CloudTranslateFinished () {
		transform.localPosition = orgPos;
		// MoveCloud runs before ResetMoveTimer, so each new pass uses the duration chosen at the
		// end of the previous pass.
		MoveCloud();
		ResetMoveTimer();
	}
}
