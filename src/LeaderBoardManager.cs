/*
 * Connects the game to an online high-score service through ixHighScoreInstance, whose coroutines
 * this component starts and whose results come back through the on... methods. Registering a
 * player happens only when the local HighScore beats the stored HighScoreOnline, and success
 * chains into submitting playerScore. A successful submit records that score as HighScoreOnline.
 * Fetching scores opens the panel first, then fills it one row per returned entry.
 */
using UnityEngine;

public class LeaderBoardManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it is null for other scripts until this component has started.
	/// </summary>
	public static LeaderBoardManager instance;

	public iXHighScoreBinding ixHighScoreInstance;
	public LeaderBoardPanelScript leaderBoardPanelScripInstance;
	[HideInInspector]
	public string playerName;
	[HideInInspector]
	public int playerScore = 10;
	void Start () {
		instance = this;
	}
	public void addPlayerToLeaderBoard()
	{
	  Debug.Log( "HighScore : "+ PlayerPrefs.GetInt("HighScore",0));
      Debug.Log("HighScoreOnline : "+ PlayerPrefs.GetInt("HighScoreOnline"));
	  if (PlayerPrefs.GetInt("HighScore") >  PlayerPrefs.GetInt("HighScoreOnline"))
	  {
		  Debug.Log("inside add player to leaderboard");
		// The braces around the name let getExtractedPlayerName recover it from the id later.
		string gamerId ="{"+playerName+"}" +SystemInfo.deviceUniqueIdentifier;
		StartCoroutine(  ixHighScoreInstance.postPlayerName(gamerId,"111","111",111));
	  }
	}

	public void submitScoreToLeaderBoard()
	{
		string gamerId = "{"+playerName+"}" + SystemInfo.deviceUniqueIdentifier;
		StartCoroutine(ixHighScoreInstance.postPlayerScore(gamerId,System.Convert.ToString(playerScore),"1"));
	}

	public void getScoresFromLeaderBoard()
	{
		leaderBoardPanelScripInstance.enableDisableLeaderBoard(true);
		StartCoroutine(ixHighScoreInstance.getActualTOPX("1"));
	}

	public void onPlayerAddedSuccessfully()
	{
		submitScoreToLeaderBoard();
	}
	public void onPlayerAddFailed(string error)
	{
		Debug.Log("onPlayerAddFailed : "+error);
	}

	public void onScoreSubmittedSuccessfully()
	{
	    Debug.Log("onScoreSubmittedSuccessfully : " );
	    PlayerPrefs.SetInt("HighScoreOnline", playerScore);
	}
	public void onScoreSubmitfailed(string error)
	{
		Debug.Log("onScoreSubmitfailed : "+error);
	}

	public void onGetScoresSuccess(System.Collections.Generic.List<Score> lstScore)
	{
		Debug.Log("onGetScoresSuccess : ");
		for (int i=0 ;i<lstScore.Count;i++)
		{
			Debug.Log("Name : "+ lstScore[i].pseudoname +"  /  Score : "+lstScore[i].score);
			Debug.Log("Actual Name : "+ getExtractedPlayerName(lstScore[i].pseudoname));
			leaderBoardPanelScripInstance.populateList(i,getExtractedPlayerName(lstScore[i].pseudoname),lstScore[i].score.ToString());
		}
		leaderBoardPanelScripInstance.repositionTable();
	}
	public void onGetScoreFailed(string error)
	{
		Debug.Log("onGetScoreFailed : "+error);
	}
	/// <summary>
	/// Returns the text between the first '{' and the next '}'. For "{Ann}x1", startIndex is 1 and
	/// endIndex is 4, giving "Ann". It expects the "{name}" prefix built above.
	/// </summary>
	public string  getExtractedPlayerName(string s)
	{
		int startIndex = s.IndexOf("{")+1;
		int endIndex = s.IndexOf("}",startIndex);
		return s.Substring(startIndex,endIndex-startIndex);
	}
}
