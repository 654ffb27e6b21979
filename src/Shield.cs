/*
 * Runs a timed shield whose remaining strength is the child UISlider's value. While isActive is
 * set, Update drains the slider over time, and trigger contacts destroy enemies for score or drain
 * it further. Once the slider reaches zero, or whenever isActive is false, Update clears the
 * shieldActive flags on the player and on EnemySpawner_Script and deactivates the object.
 */
using UnityEngine;

public class Shield : MonoBehaviour
{
   
   public UISlider mySlider; 
   public bool isActive;
    public GameObject EnemyDieParticleEffect;
   public  GameObject ShieldHitParticleEffect;
   public   PlayerScript playerScript;
   [SerializeField]
   float ShieldHealth=20;
   
   // Use this for initialization
   void Awake ()
   {
       mySlider = GetComponentInChildren<UISlider>();
       playerScript= GameObject.Find("Player").GetComponent<PlayerScript>();
       // This overwrites the serialized default, so ConstantsScript.ShieldTime sets the duration.
       ShieldHealth = ConstantsScript.ShieldTime;
   }

   // Update is called once per frame
   void Update ()
   {
       if (isActive)
       {
           // Each second removes 1/ShieldHealth. With ShieldHealth 20, a value of 1 lasts 20
           // seconds.
           mySlider.value -= (Time.deltaTime/ShieldHealth);
           if (mySlider.value <= 0)
           {
               isActive = false;
               // The value is reset before the object is deactivated, ready for the next
               // activation.
               mySlider.value = 100;
               playerScript.shieldActive = false;
               EnemySpawner_Script.instance.shieldActive = false;
               gameObject.SetActive(false);


           }
       }
       else
       {
           EnemySpawner_Script.instance.shieldActive = false;
           playerScript.shieldActive = false;
           gameObject.SetActive(false);
       }




  }


    

    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col.CompareTag("Enemy"))
        {
            if (isActive)
            {
                // Enemy-tagged colliders sit on a child object, so Enemy_Script is read from the
                // parent, which is also the object destroyed.
                Enemy_Script _enemyScriptObj =col.transform.parent.gameObject.GetComponent<Enemy_Script>();//get enemy script component...
                if (_enemyScriptObj.moveEnemy && _enemyScriptObj.canBeDestroyed)
                {
                    _enemyScriptObj.EnemyHealth = 0; //enemy can die..

                    if (_enemyScriptObj.EnemyHealth <= 0)
                    {
                        Instantiate(EnemyDieParticleEffect, col.transform.position + new Vector3(0, .5f,0), Quaternion.identity);
                        Instantiate(ShieldHitParticleEffect, col.transform.position + new Vector3(0, .5f, 0), Quaternion.identity);
                        // Keeps the spawner's per-side enemy counts in step with the destroyed
                        // enemy.
                        if (_enemyScriptObj.isThisEnemyOnLeft)
                        {

                             EnemySpawner_Script.instance.noOfEnemyOnLeft--;
                        }
                        else
                        {

                             EnemySpawner_Script.instance.noOfEnemyOnRight--;
                        }
                         
                         Destroy(col.transform.parent.gameObject);
                         ScoreManager.Score += ScoreManager.Multiplier * _enemyScriptObj.enemyScore;
                         mySlider.value-= ConstantsScript.ShieldDamage;

                    }



                }
            }
         
        }
     else if(col.CompareTag("Eagle"))
        {
            Enemy_Script _enemyScriptObj = col.gameObject.GetComponent<Enemy_Script>();//get enemy script component...

            // Eagle colliders carry Enemy_Script themselves. Destroy only takes effect at frame
            // end, so col.transform is still usable below.
            col.gameObject.SendMessage("GenerateParticle");
            ScoreManager.Score += ScoreManager.Multiplier * _enemyScriptObj.enemyScore;
            Destroy(col.gameObject);

            Instantiate(ShieldHitParticleEffect, col.transform.position + new Vector3(0, .5f, 0), Quaternion.identity);
            mySlider.value -= ConstantsScript.ShieldDamage;
        }
       
        else if(col.CompareTag("Bull"))
      {

        col.gameObject.GetComponent<Enemy_Script>().bullTurns += 10;
        // Bulls empty the shield outright, so the next Update ends it.
        mySlider.value = 0;
     }
      
        else if(col.gameObject.CompareTag("Absorber"))
        {
            col.gameObject.GetComponent<AbsorberScript>().DestroyMe();
            // Absorbers leave only a sliver of charge instead of ending the shield at once.
            mySlider.value = .1f;
        }
    }


}
