/*
 * Tracks three lives as healthSprites, hidden from index 0 upward, with healthDecreaseCount
 * counting lives lost. A normal hit also raises SceneSetup's difficulty and lowers
 * ScoreManager.Multiplier, and the third hit ends the game. During the eagle level, a hit ends
 * that level instead.
 */
using UnityEngine;

public class healthScript : MonoBehaviour {

    public GameObject[] healthSprites;
    public int healthDecreaseCount =0;
    public bool cantHit = false;
    public static healthScript instance;
	// Use this for initialization
	void Awake () {
		 instance= this;
         for (int i=0;i<healthSprites.Length;++i)
         {
             healthSprites[i].SetActive(true);
         }
         healthDecreaseCount = 0;
         cantHit = false;
	}
    public void Reset()
    { Awake(); }
    public void decreaseHealth()
    {
        if (!cantHit)
        {
            if (healthDecreaseCount <3 && healthDecreaseCount >= 0)
            {
                if (!SceneSetup.instance.eagleLevel)
                {
                    healthSprites[healthDecreaseCount].SetActive(false);
                    healthDecreaseCount++;
                    // Difficulty climbs by one but never past 2, and the multiplier drops by one
                    // but never below 1.
                    SceneSetup.instance.difficulty = (Difficulty)((int)SceneSetup.instance.difficulty + 1 < 3 ? (int)SceneSetup.instance.difficulty + 1 : 2);
					    ScoreManager.Multiplier = ScoreManager.Multiplier == 1 ? 1 : ScoreManager.Multiplier-1;
                    if (healthDecreaseCount > 2)
                    {
                        SceneSetup.instance.gameIsOver();
                    }
                    
                }
                else
                {
                    // cantHit stays set until Awake runs again through Reset, so every later hit
                    // is ignored.
                    cantHit = true;
                    SceneSetup.instance.eagleLevel = false;
                    EnemySpawner_Script.instance.eagleLevel = false;
                    SceneSetup.instance.ResumeMainLevel();
                    
                }
           }  
        }
        
    }
    public void DisplayHealth()
    {
        for(int i=0; i<(3-healthDecreaseCount);i++)
        {
            // Remaining lives are the highest indices. With one life lost, sprites 2 and 1 are
            // shown.
            healthSprites[2 - i].SetActive(true); 
        }
    }
    public void IncreaseHealth()
    {
        Debug.Log("Health:" + healthDecreaseCount);
		if (healthDecreaseCount>0 && healthDecreaseCount<3)
        { 
			  // Restores the most recently hidden sprite. For example, a count of 2 becomes 1, and
			  // sprite 1 is shown.
			  healthDecreaseCount--;
			 healthSprites[healthDecreaseCount].SetActive(true);
		}
       
    }
   
}
