// Stands in for the online high-score service: an in-memory server answering on the next frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Score {
	public string pseudoname;
	public int score;
}

public class iXHighScoreBinding : MonoBehaviour {
	// Static, so players and scores outlive a scene reload within one run.
	static readonly HashSet<string> players = new HashSet<string>();
	static readonly Dictionary<string, Dictionary<string, int>> boards = new Dictionary<string, Dictionary<string, int>>();
	const int topCount = 10;

	// Registering an id twice still succeeds.
	public IEnumerator postPlayerName(string gamerId, string detail1, string detail2, int detail3) {
		yield return null;
		if (string.IsNullOrEmpty(gamerId)) {
			LeaderBoardManager.instance.onPlayerAddFailed("empty player id");
			yield break;
		}
		players.Add(gamerId);
		LeaderBoardManager.instance.onPlayerAddedSuccessfully();
	}

	// Keeps each player's best score per board.
	public IEnumerator postPlayerScore(string gamerId, string score, string board) {
		yield return null;
		int value;
		if (!players.Contains(gamerId)) {
			LeaderBoardManager.instance.onScoreSubmitfailed("player not registered: " + gamerId);
			yield break;
		}
		if (!int.TryParse(score, out value)) {
			LeaderBoardManager.instance.onScoreSubmitfailed("not a score: " + score);
			yield break;
		}
		Dictionary<string, int> entries;
		if (!boards.TryGetValue(board, out entries))
			boards[board] = entries = new Dictionary<string, int>();
		int best;
		if (!entries.TryGetValue(gamerId, out best) || value > best)
			entries[gamerId] = value;
		LeaderBoardManager.instance.onScoreSubmittedSuccessfully();
	}

	// Best first; ties keep the order in which players first scored.
	public IEnumerator getActualTOPX(string board) {
		yield return null;
		Dictionary<string, int> entries;
		if (!boards.TryGetValue(board, out entries))
			entries = new Dictionary<string, int>();
		List<Score> top = entries.OrderByDescending(e => e.Value).Take(topCount)
			.Select(e => new Score { pseudoname = e.Key, score = e.Value }).ToList();
		LeaderBoardManager.instance.onGetScoresSuccess(top);
	}
}
