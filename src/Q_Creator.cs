/*
 * Builds and scores each marble puzzle on a 5×5 grid. Create_Q picks a layout for the current
 * level, either a preset from ChallengeStage or a random chain, and writes it into q_info; View_Q
 * then spawns one colored marble per marked cell into ohajikiObj. ReduceLeftOhajiki lowers the
 * marble count, and at one marble left checkClear adds lamps on the TimeRamp, adds score, plays
 * the clear sound and raises the level after enough clears. checkFail sets the Fail state with a
 * time penalty once no marble can be flicked and all have stopped.
 */
using UnityEngine;

public class Q_Creator : MonoBehaviour {
	public GameObject ChallengeManagerObj;
	private ChallengeManager challengeManager;
	private ChallengeStage challengeStage;

	public GameObject EffectManagerObj;
	private EffectManager effectManager;

	public GameObject OhajikiObj;
	public GameObject TimeRampObj;
	private TimeRamp timeRamp;
	public GameObject ScoreValueObj;
	ScoreValue scoreValue;

	public AudioClip ClearClip;
	public AudioClip FailClip;
	AudioSource audioSource;

	/// <summary>
	/// Colors handed out in turn by View_Q; Start fills them as blue, green, yellow, orange, red,
	/// purple.
	/// </summary>
	ChallengeOhajiki.Color[] colorBox = new ChallengeOhajiki.Color[6];
	/// <summary>
	/// Per-cell colors of the previous and new puzzle, passed in pairs to
	/// EffectManager.ChangeAnimation; Non marks an empty cell.
	/// </summary>
	ChallengeOhajiki.Color[,] before = new ChallengeOhajiki.Color[5,5];
	ChallengeOhajiki.Color[,] after = new ChallengeOhajiki.Color[5,5];

	/// <summary>
	/// q_info marks the cells holding a marble in the current puzzle; ohajikiObj keeps the spawned
	/// marble for each such cell and null elsewhere.
	/// </summary>
	bool [,] q_info = new bool[5,5];
	bool [,] badZone = new bool[5,5];
	GameObject [,] ohajikiObj = new GameObject[5,5];

	/// <summary>
	/// Marbles still in play: set by View_Q, lowered by ReduceLeftOhajiki; the puzzle counts as
	/// cleared when it reaches 1.
	/// </summary>
	int leftOhajikiNum;
	public int GetLeftOhajikiNum(){
		return leftOhajikiNum;
	}

	/// <summary>
	/// Raised once per Create_Q, so ReduceLeftOhajiki can tell the current puzzle's marbles from
	/// older ones.
	/// </summary>
	int q_Number;
	public void SetCantFailNow(bool set){
		cantFailNow = set;
	}

	/// <summary>
	/// Cleared at the end of every checkFail, so it holds off failure for one check only unless
	/// SetCantFailNow sets it again.
	/// </summary>
	bool cantFailNow;

	/// <summary>
	/// Marbles to remove for a clear, one less than View_Q spawned (4 marbles → 3); drives the time
	/// bonus and score in checkClear.
	/// </summary>
	int leftLevel;
	int clearCnt = 0;

	public int Get_Q_Number(){
		return q_Number;
	}

	public GameObject GetOhajikiObj(int y, int x){
		return ohajikiObj [y, x];

	}

	public void SetOhajikiObj(GameObject obj, int y, int x){
		ohajikiObj [y, x] = obj;

	}

	/// <summary>
	/// Returns the live array, not a copy, so a caller's writes change what View_Q will spawn.
	/// </summary>
	public bool[,] Get_QInfo(){

		return q_info;
	}

	public void Set_QInfo(bool[,] info){

		q_info = info;
	}

	/// <summary>
	/// Only a marble from the current puzzle lowers the count and triggers a clear check. Marbles
	/// left over from an older puzzle are ignored.
	/// </summary>
	public void ReduceLeftOhajiki(int q_num){
		if (q_num == q_Number) {
			leftOhajikiNum -= 1;
			checkClear ();
		}
	}

	/// <summary>
	/// Create_Q only fills q_info; this does the spawning and reads the before colors that Init
	/// saved.
	/// </summary>
	public void View_Q(){
		Vector3 createPos = this.transform.position;
		Quaternion createRot = this.transform.rotation;

		leftOhajikiNum = 0;
		int colorCnt = 0;

		for (int i = 0; i < 5;i++) {
			for (int j = 0; j < 5; j++) {
				if (q_info [i, j] == true) {

					leftOhajikiNum += 1;

					// Offset by (index − 2) × 0.96 from this object, so cell [2,2] is the center
					// and rows grow upward; e.g. j = 4, i = 0 gives +1.92 in x and −1.92 in y.
					createPos.x += (j-2) * 0.96f;
					createPos.y += (i-2) * 0.96f;
					ohajikiObj [i, j] = Instantiate (OhajikiObj,createPos, createRot)as GameObject;
					ChallengeOhajiki otherScript = ohajikiObj [i, j].GetComponent<ChallengeOhajiki>();
					otherScript.SetPos (new Vector2(j,i));

					ChallengeOhajiki.Color createColor = colorBox[colorCnt];
					otherScript.SetColor (createColor);

					// Colors cycle in row-major order over spawned marbles: the 1st and 7th are
					// blue, the 6th purple.
					if (colorCnt < colorBox.Length - 1) {
						colorCnt += 1;
					} else {
						colorCnt = 0;
					}

					after [i, j] = createColor;
					effectManager.ChangeAnimation (createPos,
						(Ohajiki.Color)before [i, j], (Ohajiki.Color)after [i, j]);
					// Reset so the next cell's offset starts from the center instead of adding
					// onto this one.
					createPos = this.transform.position;
					createRot = this.transform.rotation;

				} else {
					ohajikiObj [i, j] = null;
				}
			}
		}

		leftLevel = leftOhajikiNum - 1;
	}

	public void Create_Q(){
		int lvNum = challengeManager.GetLevel ();
		int type = 0;

		// Level 1 always builds a random chain, levels 2–3 pick preset or random 50/50, levels 4–9
		// take a preset one time in three; any other level logs and keeps type 0, a preset.
		switch (lvNum) {
		case 1:
			type = 1;
			break;
		case 2:
			type = Random.Range (0, 2);
			break;
		case 3:
			type = Random.Range (0, 2);
			break;
		case 4:
			type = Random.Range (0, 3);
			break;
		case 5:
			type = Random.Range (0, 3);
			break;
		case 6:
			type = Random.Range (0, 3);
			break;
		case 7:
			type = Random.Range (0, 3);
			break;
		case 8:
			type = Random.Range (0, 3);
			break;
		case 9:
			type = Random.Range (0, 3);
			break;
		default:
			Debug.Log("error");
			break;
		}

		// Raised before Init destroys the old marbles, so ReduceLeftOhajiki ignores calls carrying
		// the previous number.
		q_Number += 1;
		Init();

		switch (type) {
		case 0:
			int num = Random.Range (0, 4);
			// Replaces q_info with the array ChallengeStage returns for this level and one of four
			// variants, 0–3.
			q_info = challengeStage.getStageInfo (lvNum, num);
			break;
		default:
			randomCreate_Q ();
			break;
		}


	}

	/// <summary>
	/// Builds a chain of level + 1 marbles: from a random start cell each jump lands at least two
	/// cells away along one axis, alternating axes; the first jump is horizontal when set is 0,
	/// vertical when 1.
	/// </summary>
	void randomCreate_Q(){
		int lNum = challengeManager.GetLevel ();
		int tryCnt = 0;

		int [] x = new int[lNum + 1];
		int [] y = new int[lNum + 1];

		int line = 0;

		x [0] = Random.Range (0, 5);
		y [0] = Random.Range (0, 5);
		q_info [y[0], x[0]] = true;

		int set = Random.Range (0, 2);

		if (set == 0) {
			if (lNum >= 4 && lNum <= 8) {
				x [1] = getRamdomLine_Level4_8 (x[0],0);
			} else {
				x [1] = getRamdomLine (x [0]);
			}
			y[1] = y[0];

			// line points back toward where the jump just made started: −1 after a jump to a
			// larger index, +1 otherwise; the next marble is shifted one cell by it along this
			// axis.
			if (x [0] < x [1]) {
				line = -1;
			} else {
				line = 1;
			}
		} else if (set == 1) {
			x [1] = x [0];
			if (lNum >= 4 && lNum <= 8) {
				y [1] = getRamdomLine_Level4_8 (y[0],0);
			} else {
				y[1] = getRamdomLine (y [0]);
			}

			if (y[0] < y[1] ) {
				line = -1;
			} else { 
				line = 1;
			}
		}

		q_info [y [1], x [1]] = true;

		if (lNum >= 2) {
			for (int i = 2; i < lNum + 1; i++) {
				if (set == 0) {
					set = 1;
				} else {
					set = 0;
				}

				tryCnt = 0;

				if (set == 0) {
					do {
						if (lNum >= 4 && lNum <= 8) {
							x [i] = getRamdomLine_Level4_8 (x[i - 1],1);
						} else {
							x [i] = getRamdomLine (x [i - 1]);
						}
						y [i] = y [i - 1] + line;

						// After 10 occupied candidates the 11th pick returns unplaced, leaving
						// fewer than level + 1 marbles.
						tryCnt += 1;
						if (tryCnt > 10) {
							return;
						}
					} while (q_info [y [i], x [i]] == true);

					if (x [i - 1] < x [i]) {
						line = -1;
					} else {
						line = 1;
					}

				} else if (set == 1) {
					tryCnt = 0;
					do {
						x [i] = x [i - 1] + line;
						if (lNum >= 4 && lNum <= 8) {
							y [i] = getRamdomLine_Level4_8 (y[i - 1],1);
						} else {
							y [i] = getRamdomLine (y [i - 1]);
						}
						tryCnt += 1;
						if (tryCnt > 10) {
							return;
						}
					} while (q_info [y [i], x [i]] == true);

					if (y [i - 1] < y [i]) {
						line = -1;
					} else {
						line = 1;
					}

				}
				q_info [y [i], x [i]] = true;
			}
		}
	}

	/// <summary>
	/// Jump target for levels 4–8, at least two cells from num; set is 0 for the first jump and 1
	/// for later ones, e.g. num 0 gives 2 or 3 first, then 3; num 4 gives 1–2 first, then 0–1.
	/// </summary>
	int getRamdomLine_Level4_8(int num, int set){

		int ret = 0,rand;

		switch (num) {
		case 0:
			if( set == 0 )ret = Random.Range (2, 4);
			if( set == 1 )ret = Random.Range (3, 4);
			break;
		case 1:
			if( set == 0 )ret = 3;
			if( set == 1 )ret = 4;
			break;
		case 2:
			rand = Random.Range (0, 2);
			if (rand == 0) {
				ret = 4;
			} else {
				ret = 0;
			}
			break;
		case 3:
			if( set == 0 )ret = 1;
			if( set == 1 )ret = 0;
			break;
		case 4:
			if( set == 0 )ret = Random.Range (1, 3);
			if( set == 1 )ret = Random.Range (0, 2);
			break;
		default:
			Debug.Log ("error");
			break;
		}

		return ret;
	}

	/// <summary>
	/// Jump target at least two cells from num for the other levels; Random.Range's upper bound is
	/// exclusive, so num 1 gives 3 or 4 and num 3 gives 0 or 1.
	/// </summary>
	int getRamdomLine(int num){

		int ret = 0,rand;

		switch (num) {
		case 0:
			ret = Random.Range (2, 5);
			break;
		case 1:
			 ret = Random.Range (3, 5);
			break;
		case 2:
			rand = Random.Range (0, 2);
			if (rand == 0) {
				ret = 4;
			} else {
				ret = 0;
			}
			break;
		case 3:
			ret = Random.Range (0, 2);
			break;
		case 4:
			ret = Random.Range (0, 3);
			break;
		default:
			Debug.Log ("error");
			break;
		}

		return ret;
	}

	/// <summary>
	/// Acts only at one marble left; e.g. 4 marbles → leftLevel 3 → two lamps, 15 points and the
	/// AddPoint_15 popup.
	/// </summary>
	void checkClear(){
		ChallengeManager.Stats stats = challengeManager.GetStats ();

		if (leftOhajikiNum == 1) {

			if (stats == ChallengeManager.Stats.Playing) {

				// Bonus by leftLevel: up to 2 adds one lamp, 3–4 two, 5–6 three, 7 or more refills
				// every lamp.
				if (leftLevel <= 2) {
					timeRamp.addTime ();
				} else if (leftLevel >= 3 && leftLevel < 5) {
					timeRamp.addTime ();
					timeRamp.addTime ();
				} else if (leftLevel >= 5 && leftLevel < 7) {
					timeRamp.addTime ();
					timeRamp.addTime ();
					timeRamp.addTime ();	
				} else if(leftLevel >= 7){
					timeRamp.addClearTime ();
				}

				// Score is added first so GetEffectPosition picks the popup position from the
				// updated score; popup cases cover leftLevel 1 to 8.
				scoreValue.AddScore (leftLevel * 5);
				Vector3 epos = scoreValue.GetEffectPosition ();
				switch (leftLevel) {
				case 1:
					effectManager.AddPoint_5 (epos);
					break;
				case 2:
					effectManager.AddPoint_10 (epos);
					break;
				case 3:
					effectManager.AddPoint_15 (epos);
					break;
				case 4:
					effectManager.AddPoint_20 (epos);
					break;
				case 5:
					effectManager.AddPoint_25 (epos);
					break;
				case 6:
					effectManager.AddPoint_30 (epos);
					break;
				case 7:
					effectManager.AddPoint_35 (epos);
					break;
				case 8:
					effectManager.AddPoint_40 (epos);
					break;

				}

				challengeManager.SetPlayingStats (ChallengeManager.Stats_Playing.Clear);

				int level = challengeManager.GetLevel ();
				// clearCnt counts over the whole run, so thresholds are cumulative: 2, then 2, 3,
				// 4, 5, 6, 7 and 8 more clears leave levels 1 to 8; level 9 has none.
				clearCnt += 1;
				switch (level) {
				case 1:
					if (clearCnt == 2) {
						challengeManager.UpLevel();
					}
					break;
				case 2:
					if (clearCnt == 4) {
						challengeManager.UpLevel();
					}
					break;
				case 3:
					if (clearCnt == 7) {
						challengeManager.UpLevel();
					}
					break;
				case 4:
					if (clearCnt == 11) {
						challengeManager.UpLevel();
					}
					break;
				case 5:
					if (clearCnt == 16) {
						challengeManager.UpLevel();
					}
					break;
				case 6:
					if (clearCnt == 22) {
						challengeManager.UpLevel();
					}
					break;
				case 7:
					if (clearCnt == 29) {
						challengeManager.UpLevel();
					}
					break;
				case 8:
					if (clearCnt == 37) {
						challengeManager.UpLevel();
					}
					break;

				}

				audioSource.clip = ClearClip;
				audioSource.Play ();

			} else if (stats == ChallengeManager.Stats.GameOver) {
				audioSource.clip = ClearClip;
				audioSource.Play ();
			}

		}
	}

	public void PlayFailClip(){
		audioSource.clip = FailClip;
		audioSource.Play ();
	}

	public void checkFail(){
		ChallengeManager.Stats stats = challengeManager.GetStats ();

		if (leftOhajikiNum != 1) {
			if (cantFailNow == false) {
				bool exist_Possible = false;
				int left = leftOhajikiNum;
				bool allStopped = false;

				for (int i = 0; i < 5; i++) {
					for (int j = 0; j < 5; j++) {
						if (ohajikiObj [i, j] != null) {
							ChallengeOhajiki otherScript = ohajikiObj [i, j].GetComponent<ChallengeOhajiki> ();
							if (otherScript.CheckCanFlick () == true) {
								exist_Possible = true;
							}
							if (otherScript.GetMoveComplete () == true) {
								// left reaches 0 only when as many marbles report their move
								// complete as leftOhajikiNum counts.
								left -= 1;
							}
						}
					}
				}

				if (left == 0) {
					allStopped = true;
				}

				if (exist_Possible == false) {
					if (allStopped == true) {
						if (stats == ChallengeManager.Stats.Playing) {
							challengeManager.SetPlayingStats (ChallengeManager.Stats_Playing.Fail);
							// In Playing a fail also costs time through TimeRamp.Penalty; in
							// GameOver only the sound plays.
							timeRamp.Penalty ();

							audioSource.clip = FailClip;
							audioSource.Play ();
						} else if (stats == ChallengeManager.Stats.GameOver) {
							audioSource.clip = FailClip;
							audioSource.Play ();
						}
					}
				}
			}
		}
		// 動いているおはじきが次のフレームでまた立てる
		cantFailNow = false;
	}

	public void Init(){
		for (int hi = 0; hi < 5; hi++) {
			for (int wi = 0; wi < 5; wi++) {
				q_info [hi, wi] = false;
				badZone [hi, wi] = false;
				after [hi, wi] = ChallengeOhajiki.Color.Non;
				// 前の問題で空だったマスは変化の演出を出さない
				before [hi, wi] = ChallengeOhajiki.Color.Non;

				// The color is read into before ahead of Destroy so View_Q can animate the change
				// from it.
				if (ohajikiObj [hi, wi] != null) {
					ChallengeOhajiki otherScript = ohajikiObj [hi, wi].GetComponent<ChallengeOhajiki>();
					before [hi, wi] = otherScript.GetColor ();
					Destroy (ohajikiObj [hi, wi]);
					ohajikiObj [hi, wi] = null;
				}
			}

		}
		
	}

	// Use this for initialization
	void Start () {
		// Resolves references and empties the grid; unlike Init it leaves before at Non.
		challengeStage = this.gameObject.GetComponent<ChallengeStage> ();
		challengeManager = ChallengeManagerObj.GetComponent<ChallengeManager> ();
		effectManager = EffectManagerObj.GetComponent<EffectManager> ();
		timeRamp = TimeRampObj.GetComponent<TimeRamp> ();
		scoreValue = ScoreValueObj.GetComponent<ScoreValue> ();
		audioSource = this.gameObject.GetComponent<AudioSource> ();
		for (int hi = 0; hi < 5; hi++) {
			for (int wi = 0; wi < 5; wi++) {
				q_info [hi, wi] = false;
				badZone [hi, wi] = false;
				before [hi, wi] = ChallengeOhajiki.Color.Non;
				after [hi, wi] = ChallengeOhajiki.Color.Non;

				if (ohajikiObj [hi, wi] != null){
					Destroy (ohajikiObj [hi, wi]);
					ohajikiObj [hi, wi] = null;
				}
			}
		}

		colorBox [0] = ChallengeOhajiki.Color.Blue;
		colorBox [1] = ChallengeOhajiki.Color.Green;
		colorBox [2] = ChallengeOhajiki.Color.Yellow;
		colorBox [3] = ChallengeOhajiki.Color.Orange;
		colorBox [4] = ChallengeOhajiki.Color.Red;
		colorBox [5] = ChallengeOhajiki.Color.Purple;

	}
	
	// Update is called once per frame
	void Update () {

	}
}
