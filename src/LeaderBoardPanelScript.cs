/*
 * Shows and hides the leaderboard panel, switching SceneSetup's current screen, and builds rows
 * from leaderBoardRowPrefab under scrollViewTable. Each open or close clears old rows and shows
 * the loader, which repositionTable hides once rows are filled.
 */
using UnityEngine;


public class LeaderBoardPanelScript : MonoBehaviour {



    public GameObject scrollViewTable;
    public GameObject leaderBoardRowPrefab;
    public GameObject loaderObject;

   /// <summary>
   /// When set, closing the panel returns to the home screen regardless of the remembered screen.
   /// </summary>
   public static bool isScreenOnMainScreen =false;
   GameScreen previousScreen;
    public void enableDisableLeaderBoard(bool toEnable)
    {
       
        if (toEnable)
        {
           previousScreen = SceneSetup.instance.currentScreen;
            SceneSetup.instance.currentScreen = GameScreen._LeaderBoard;
            SceneSetup.instance.mainMenu.onLeaderBoardOpened();
        }
        else
        {
            // Closing picks home first, then paused if the panel was opened from pause, and game
            // over otherwise.
            if(isScreenOnMainScreen)
            SceneSetup.instance.currentScreen = GameScreen._Home ;
            else if(previousScreen== GameScreen._Paused)
                SceneSetup.instance.currentScreen = GameScreen._Paused;
            else
              SceneSetup.instance.currentScreen = GameScreen._GameOver ;

            SceneSetup.instance.mainMenu.onLeaderBoardClosed();
        }
      // Destroy is deferred to the end of the frame, so the child count and indices stay stable
      // while looping.
      for(int i=0;i<scrollViewTable.transform.childCount;i++)
      {
          Destroy(scrollViewTable.transform.GetChild(i).gameObject);
      }
       gameObject.SetActive(toEnable);
      loaderObject.SetActive(true);
    }
	public void onCrossButtonClick()
	{
		enableDisableLeaderBoard(false);
	}
    

    public void populateList(int serial,string name, string score)
    {
        GameObject obj = NGUITools.AddChild(scrollViewTable, leaderBoardRowPrefab);
        obj.GetComponent<LeaderBoardRowScript>().setRow(serial, name, score);
    }
     
    public void repositionTable()
    {
        loaderObject.SetActive(false);
        scrollViewTable.GetComponent<UITable>().Reposition();
		 scrollViewTable.transform.localPosition = new Vector3(0, 27.2f, 0);
        scrollViewTable.GetComponent<UITable>().Reposition();
    }

   
}
