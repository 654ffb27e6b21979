/*
 * Handles trigger hits for a super bullet, chosen by tag. Unlike a normal bullet, it passes
 * through enemies and eagles and keeps going. It destroys an absorber outright. After rebounding,
 * it is stopped by a shield or hits the player.
 */
using UnityEngine;

public class SuperBulletCollisionDetection : MonoBehaviour {
	public Bullet_Script currentBulletScriptObj;
	public GameObject EnemyDieParticleEffect;
	public AudioClip[] playerHitAudio;
	public AudioClip enemyHitAudio;

	[SerializeField]private int bulletHealth = 3;
	AlertSystem alertSystem;

	void Awake(){
	}

	void Start(){
		alertSystem = GameObject.Find("GameManager").GetComponent<AlertSystem>();
	}

	void OnTriggerEnter2D(Collider2D  otherCollider)
	{
		if(otherCollider.collider2D.tag.Equals("Enemy"))
		{
			// The bullet is not destroyed here, so one super bullet can hit several enemies in a
			// row.
			otherCollider.transform.parent.gameObject.GetComponent<Enemy_Script>().SuperBulletHit();
		}
		else if(otherCollider.collider2D.tag.Equals("Shield")){
			// A shield stops the bullet only after it has rebounded.
			if(currentBulletScriptObj.reboundComplete){
				Destroy(gameObject);
			}
		}
		else if(otherCollider.collider2D.tag.Equals("Player")){
			if(currentBulletScriptObj.reboundComplete){
				Destroy(gameObject);

				// On eagle levels the player gets HitMe with false. Otherwise HitMe gets true, and
				// only when healthScript.instance.cantHit is false.
				if(SceneSetup.instance.eagleLevel){
					otherCollider.gameObject.SendMessage("HitMe", false);
				}
				else{
					if(!healthScript.instance.cantHit)
						otherCollider.gameObject.SendMessage("HitMe", true);
				}
			}
		}
		else if(otherCollider.collider2D.tag.Equals("Absorber"))
		{
			// diff approach, since I dont have an enemy script attached to it
			otherCollider.gameObject.GetComponent<AbsorberScript>().DestroyMe();
			// The absorber dies at once whatever its health, and this hit uses up the bullet.
			Destroy(gameObject);
		}
		else if(otherCollider.collider2D.tag.Equals("Eagle"))
		{
			// The eagle is killed and the bullet continues.
			otherCollider.gameObject.GetComponent<Enemy_Script>().DestroyMe();
		}
	}
}
