/*
 * Fills one leaderboard row's name, rank and score labels.
 */
using UnityEngine;

public class LeaderBoardRowScript : MonoBehaviour {

    public UILabel nameLabel;
    public UILabel serialLabel;
    public UILabel scoreLabel;


    public void setRow( int serial,string name, string score)
    {
        // serial arrives as a zero-based index, so entry 0 shows rank 1.
        serial++;
        this.nameLabel.text = name;
        this.serialLabel.text = serial.ToString();
         this.scoreLabel.text= score;
    }
}
