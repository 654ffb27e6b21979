using UnityEngine;

/// <summary>
/// Flies away from the player, turns back once at a screen edge, and is removed at the next edge.
/// </summary>
public class Bullet_Script : MonoBehaviour
{
	[SerializeField]public bool reboundComplete;
	[SerializeField]private AudioClip shotAudio;
	private float bulletMove_Speed=5.0f;
	public float screenLeft, screenRight;
	private Transform player;
	private bool move_Left;
	private Camera gameCamera;
	private Transform myTransform;

	void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;
		gameCamera = Camera.main;
		myTransform = transform;
	}

	void Start () 
	{
		// The edges are at 1% and 99% of the viewport width.
		screenLeft = 0.01f;
		screenRight = 0.99f;
		// The direction comes from which side of the player the bullet spawned on. Bullets going
		// right are mirrored.
		if(myTransform.position.x < player.position.x)
		{
			move_Left = true;
		}
		else
		{
			move_Left = false;
			myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
		}
		myTransform = transform;
	}
	
	void FixedUpdate () 
	{	
		Vector3 viewportPos = gameCamera.WorldToViewportPoint(myTransform.position);
		if(move_Left)
		{
			if(viewportPos.x <= screenLeft)
			{
				// A second edge contact removes the bullet.
				if(reboundComplete)
				{
					Destroy(gameObject);
				}
				else
				{
					// change the color of the bullet to show that it is gonna hit the player for sure -> direct visual message for player
					gameObject.GetComponent<SpriteRenderer>().color = Color.red;
					
					// This flag is what lets the collision scripts damage the player.
					reboundComplete = true;
					move_Left = !move_Left;
					myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
				}	
			}
			// Moves 5 units per second. Inside FixedUpdate, Time.deltaTime is the fixed step.
			myTransform.Translate(Vector3.left *bulletMove_Speed*Time.deltaTime);
		}
		else
		{
			
			if(viewportPos.x >= screenRight)
			{
			
				if(reboundComplete)
				{
					Destroy(gameObject);
				}
				else
				{
					// change the color of the bullet to show that it is gonna hit the player for sure -> direct visual message for player
					gameObject.GetComponent<SpriteRenderer>().color = Color.red;
					
					reboundComplete = true;
					move_Left = !move_Left;
					myTransform.localScale = new Vector3(-myTransform.localScale.x, myTransform.localScale.y, myTransform.localScale.z);
				}
			}
			
			transform.Translate(Vector3.right *bulletMove_Speed*Time.deltaTime);
		}
		
	}
}
