/*
 * Moves a menu decoration sideways and destroys it after it leaves the UI camera's view.
 * ActivateMe sets the direction, mirrors the sprite to face it and turns movement on; Update then
 * translates it each frame and tests its viewport position.
 */
using UnityEngine;

public class IntroElements : MonoBehaviour {
	public bool isActive;
	public float speed;
	private Transform myTransform;
	public Vector3 myDirection;
	private Vector3 myViewPortPos;
	public Camera UICam;
	public bool rotateObject;

	void Start () {
		myTransform = transform;
		// Overrides any inspector value, so every instance moves at 0.2 units per second.
		speed = 0.2f;
		UICam = GameObject.FindGameObjectWithTag ("UI").transform.FindChild ("Camera").GetComponent<Camera> ();
	}

	void Update()
	{
		if (isActive) 
		{
			myTransform.Translate(myDirection * speed * Time.deltaTime);
			myViewPortPos = UICam.WorldToViewportPoint(myTransform.position);
			// Viewport x runs 0 to 1 across the screen, so 1.1 and -0.1 remove the object a tenth
			// of a screen width past the edge it heads toward.
			if(myDirection ==Vector3.right)
			{
				if(myViewPortPos.x>1.1f)
					Destroy(this.gameObject);
			}
			else if(myDirection ==Vector3.left)
			{
				if(myViewPortPos.x<-0.1f)
					Destroy(this.gameObject);
			}
		}
	}

	public void ActivateMe(Vector3 rand_dir)	// It's a eagle fly
	{
		myDirection = rand_dir;
		// Cached here too because MainMenu calls ActivateMe right after Instantiate, before Start
		// has run.
		myTransform = transform;
		// Right (x=1) keeps the x scale positive; left (x=-1) makes it negative, mirroring the
		// sprite.
		myTransform.localScale = new Vector3 (myDirection.x * Mathf.Abs (myTransform.localScale.x), myTransform.localScale.y, myTransform.localScale.z);

		isActive = true;
	}
}
