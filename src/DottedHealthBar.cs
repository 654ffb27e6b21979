using UnityEngine;

[ExecuteInEditMode]
public class DottedHealthBar : MonoBehaviour {

	public GameObject dotPrefab;
	int currentHealth;
	int maxHealth;
	Enemy_Script es;

	public GameObject[] dots;
	public float scale = 0.8f;
	float yPos = 3.2f;
	public float centerOffset = -0.8f;
	float seperationOffset = 0.1f;
	float tileSeparation = 1; // the important bit - set this to the x-axis size of your dot sprite, in world units


	void Awake () {
		es = GetComponentInParent<Enemy_Script> ();
		// Spacing is one dot's sprite width plus the gap; without a prefab the default of 1 world
		// unit stays.
		if(dotPrefab)
		tileSeparation = dotPrefab.GetComponent<SpriteRenderer>().sprite.bounds.size.x + seperationOffset;
		
	}

	// Use this for initialization
	void Start () {
		
	}
	
	public void UpdateHealthDots () {


		// Hides dots from the top index down to the current health, so with max 5 and health 3
		// dots 4 and 3 go off; dots must hold at least maxHealth entries.
		for (int i = es.maxHealth-1; i >= es.EnemyHealth; i--) {
			if (dots [i].activeInHierarchy == true) {
				dots [i].SetActive (false);
			}
		}
	}
}
