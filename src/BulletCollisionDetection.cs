/*
 * Handles trigger hits for a normal bullet, chosen by the other collider's tag. Enemies, absorbers
 * and eagles take a hit and use up the bullet. The player is hit only after the linked
 * Bullet_Script reports that the bullet has rebounded.
 */
using UnityEngine;

public class BulletCollisionDetection : MonoBehaviour {
	public Bullet_Script currentBulletScriptObj;
	public GameObject EnemyDieParticleEffect;
	public AudioClip enemyHitAudio;
	
	void Awake(){
	}	
	void OnTriggerEnter2D(Collider2D  otherCollider)
	{
		if(otherCollider.collider2D.tag.Equals("Enemy"))
		{
			// The Enemy_Script sits on the collider's parent, while absorbers and eagles carry
			// their script on the same object.
			otherCollider.transform.parent.gameObject.GetComponent<Enemy_Script>().BulletHit();
			
			Destroy(gameObject);
		}
		else if(otherCollider.collider2D.tag.Equals("Player")){
			// An outgoing bullet passes through the player. It can hurt only after it bounces off
			// a screen edge.
			if(currentBulletScriptObj.reboundComplete){
				Destroy(gameObject);
				otherCollider.gameObject.SendMessage("HitMe", false);
			}
		}
		else if(otherCollider.collider2D.tag.Equals("Absorber"))
		{
			// diff approach, since I dont have an enemy script attached to it
			otherCollider.gameObject.GetComponent<AbsorberScript>().BulletHit(1);
			Destroy(gameObject);
		}
		else if(otherCollider.collider2D.tag.Equals("Eagle"))
		{
			// An eagle dies from a single bullet.
			otherCollider.gameObject.GetComponent<Enemy_Script>().DestroyMe();
			Destroy(gameObject);
		}
	}
}
