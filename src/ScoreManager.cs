/*
 * Shows the all-time and weekly best scores from PlayerPrefs on start, raising either one to the
 * last score when that score is higher. The weekly best and the last score reset to zero once
 * seven whole days have passed since the stored date, and the date is then stamped again. On the
 * first run only the date is saved.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ScoreManager : MonoBehaviour {

	public Text weeklyScoreLabel;
	public Text allTimeScoreLabel;

	int _bestScore;
	int _lastScore;
	int _weeklyScore;

	DateTime currentDate;
	DateTime oldDate;

	void Start () {
		CheckBestScore ();
		CheckWeeklyScore ();
	}

	void CheckBestScore() {
		_bestScore = PlayerPrefs.GetInt ("BestScore");
		_lastScore = PlayerPrefs.GetInt ("LastScore");
		if(_lastScore > _bestScore) {
			_bestScore = _lastScore;
			PlayerPrefs.SetInt ("BestScore", _bestScore);
		}

		allTimeScoreLabel.text = _bestScore.ToString();

	}

	void CheckWeeklyScore() {
		_weeklyScore = PlayerPrefs.GetInt ("WeeklyScore");

		if(_lastScore > _weeklyScore) {
			_weeklyScore = _lastScore;
			PlayerPrefs.SetInt ("WeeklyScore", _weeklyScore);
		}

		weeklyScoreLabel.text = _weeklyScore.ToString();

		currentDate = System.DateTime.Now;

		if(PlayerPrefs.HasKey("sysString"))
		{
			// The date is stored as the decimal text of ToBinary and read back with FromBinary.
			DateTime oldDate = DateTime.FromBinary(Convert.ToInt64(PlayerPrefs.GetString("sysString")));
			print("oldDate: " + oldDate);

			TimeSpan difference = currentDate.Subtract(oldDate);
			print ("Difference: " + difference);

			// Days counts whole days only: 6 days 23 hours gives 6/7 = 0, so no reset, while 7
			// days gives 1.
			if((difference.Days / 7) >= 1) {
				_weeklyScore = 0;
				PlayerPrefs.SetInt ("WeeklyScore", 0);
				// Clearing LastScore as well stops the next start from raising the weekly best
				// back to the old score.
				PlayerPrefs.SetInt ("LastScore", 0);
				SaveDate ();
			}
		}
		else
		{
			SaveDate ();
		}

		weeklyScoreLabel.text = _weeklyScore.ToString();

	}

	void SaveDate() {
		PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
		print ("Saving this date to prefs: " + DateTime.Now);
	}

}
