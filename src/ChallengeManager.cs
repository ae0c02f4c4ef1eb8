using UnityEngine;

/// <summary>
/// Runs the Challenge: waiting for Ready, the countdown, one puzzle after another while playing,
/// and the game over with its record.
/// </summary>
public class ChallengeManager : MonoBehaviour {
	public enum Stats { Reserve, Ready, Playing, GameOver }
	//Create: 次の問題を待つ, Play: 解いている
	public enum Stats_Playing { Create, Play, Clear, Fail }

	public GameObject Q_CreatorObj;
	private Q_Creator q_creator;
	public GameObject TimeRampObj;
	private TimeRamp timeRamp;
	public GameObject ScoreValueObj;
	private ScoreValue scoreValue;
	public GameObject LevelMaxNameObj;
	private LevelMaxName levelMaxName;
	public GameObject HighScoreObj;
	private HighScore highScore;
	private Manager manager;

	private const int LEVEL_MAX = 9;

	Stats stats = Stats.Reserve;
	Stats_Playing stats_Playing = Stats_Playing.Create;
	int level = 1;

	public Stats GetStats(){
		return stats;
	}

	public void SetStats(Stats set){
		stats = set;
	}

	public void SetPlayingStats(Stats_Playing set){
		stats_Playing = set;
	}

	public int GetLevel(){
		return level;
	}

	public void UpLevel(){
		if (level < LEVEL_MAX) {
			level += 1;
		}
		// LevelValue は 9 で消えるので MAX を出す
		if (level == LEVEL_MAX) {
			levelMaxName.SetShow (true);
		}
	}

	public void GameOver(){
		stats = Stats.GameOver;
		int hiscore = manager.GetHighScore ();
		scoreValue.CheckRecord ();
		if (manager.GetHighScore () > hiscore) {
			highScore.SetShow (true);
		}
	}

	// Use this for initialization
	void Start () {
		q_creator = Q_CreatorObj.GetComponent<Q_Creator> ();
		timeRamp = TimeRampObj.GetComponent<TimeRamp> ();
		scoreValue = ScoreValueObj.GetComponent<ScoreValue> ();
		levelMaxName = LevelMaxNameObj.GetComponent<LevelMaxName> ();
		highScore = HighScoreObj.GetComponent<HighScore> ();
		GameObject managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager> ();
		highScore.SetShow (false);
	}
	
	// Update is called once per frame
	void Update () {
		switch (stats) {
		case Stats.Ready:
			timeRamp.RedyAnimation ();
			break;
		case Stats.Playing:
			// 問題がまだないか、前の問題が Clear か Fail で終わったら次の問題
			if (stats_Playing == Stats_Playing.Play) {
				q_creator.checkFail ();
			} else {
				q_creator.Create_Q ();
				q_creator.View_Q ();
				stats_Playing = Stats_Playing.Play;
			}
			break;
		}
	}
}
