/*
 * Holds score, time, stage, eagle score, multiplier and super bullet count in static fields, and
 * mirrors most of them onto UI labels through the scene's single instance. The setters for Score,
 * Timer, Multiplier and SuperBullets write to the label, so Awake must have run before any of them
 * is set. PostScore compares the score with the stored best and updates the home menu.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    public UILabel scoreLabel;
    public UILabel timeLabel;
	public UILabel superBulletsLabel;
	public UILabel multiplierLabel;
    /// <summary>
    /// These are static, so values outlive scene reloads until Reset runs; only multiplier starts
    /// at 1.
    /// </summary>
    private static int score, timer, stage, eagleScore, multiplier = 1;
    private static ScoreManager instance;

	private static int superBullets;
	
	private TweenScale multiplierScaleTween;
	private TweenColor multiplierColorTween;

    void Awake() {
        instance = this;
		multiplierScaleTween = instance.multiplierLabel.GetComponent<TweenScale>();
		multiplierColorTween = instance.multiplierLabel.GetComponent<TweenColor>();
    }

    public static int Score
    {
        get
        {
            return score;
        }
        set
        {
            score = value;
            instance.scoreLabel.text = score.ToString();
        }
    }

    public static int Timer
    {
        get
        {
            return timer;
        }
        set
        {
            timer = value;
            instance.timeLabel.text = timer.ToString();
        }
    }

    public static int Stage
    {
        get
        {
            return stage;
        }
        set
        {
            stage = value;
        }
    }

    public static int Multiplier
    {
        get
        {
            return multiplier;
        }
        set
        {
            multiplier = value;
            // Shown with an X prefix, so 3 reads as X3.
            instance.multiplierLabel.text = "X" + multiplier.ToString();
            // Plays the scale tween and the color tween on the label.
            instance.multiplierScaleTween.PlayForward();
            instance.multiplierColorTween.PlayForward();
        }
    }

    public static int EagleScore
    {
        get
        {
            return eagleScore;
        }
        set
        {
            eagleScore = value;
        }
    }

	
	public static int SuperBullets
	{
		get
		{
			return superBullets;
		}
		set
		{
			superBullets = value;
			instance.superBulletsLabel.text = superBullets.ToString();
		}
	}
    /// <summary>
    /// Setting Multiplier here also plays its tweens. Eagle score and super bullets are left
    /// unchanged.
    /// </summary>
    public static void Reset()
    {
        Score = 0;
        Timer = 0;
		Multiplier = 1;
		Stage = 1;
    }

    public static void PostScore()
    {
        // Only a strictly higher score becomes the new best; a tie shows the white label without
        // the star.
        if (Score > PlayerPrefs.GetInt("HighScore", 0))
        {
            PlayerPrefs.SetInt("HighScore", Score);
            HomeMenu.instance.highScoreStar.SetActive(true);
            HomeMenu.instance.highScoreLbl.color = Color.yellow;
        }
        else
        {
            HomeMenu.instance.highScoreStar.SetActive(false);
            HomeMenu.instance.highScoreLbl.color = Color.white;

        }
		// The score is submitted whether or not it is a new best.
		PlayServices.instance.submitScore(Score);
       HomeMenu.instance.highScoreLbl.text = "Best : " + PlayerPrefs.GetInt("HighScore", 0);
    }

}
