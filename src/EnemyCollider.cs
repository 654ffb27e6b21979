/*
 * Relays a child collider's 2D hits to its parent enemy: the player gets HitMe and the enemy is
 * destroyed, and an absorber makes the enemy hop once.
 */
using UnityEngine;

public class EnemyCollider : MonoBehaviour {
	public Enemy_Script  myScript;
	// Use this for initialization
	void Start () {
		myScript = transform.parent.gameObject.GetComponent<Enemy_Script>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter2D (Collision2D col) {
		
		if (col.gameObject.tag == "Player") {
			col.gameObject.SendMessage("HitMe",true);
			Destroy(transform.parent.gameObject);
		}

		else if (col.gameObject.tag == "Absorber" && !myScript.absorberJumped) {
			// Set before the hop so later absorber contacts skip this branch.
			myScript.absorberJumped = true;
			myScript.EnemyHop();
		}
	}
}
