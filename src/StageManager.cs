using UnityEngine;

/// <summary>
/// Lays out the chosen stage of the Game scene and keeps its board [y, x] and pieces. One piece
/// left clears the stage; more, with none able to move, shows Try Again. A tap then lays out the
/// next stage or the same one again.
/// </summary>
public class StageManager : MonoBehaviour {

	private const int STAGE_WIDTH = 5;
	private const int STAGE_HEIGHT = 5;

	public GameObject OhajikiObj;
	public GameObject StageNumObj;
	private StageNum stageNum;
	public GameObject StageDitailObj;
	private StageDitail stageDitail;
	public GameObject ClearNameObj;
	private ClearName clearName;
	public GameObject TryAgainNameObj;
	private TryAgainName tryAgainName;
	public GameObject Finger_TutrialObj;
	private Finger_Tutrial finger_Tutrial;

	private Stage stage;
	private Manager manager;
	private BgmManager bgmManager;

	Ohajiki.Color[] colorBox = { Ohajiki.Color.Blue, Ohajiki.Color.Green, Ohajiki.Color.Yellow,
		Ohajiki.Color.Orange, Ohajiki.Color.Red, Ohajiki.Color.Purple };

	bool[,] stageInfo = new bool[STAGE_HEIGHT, STAGE_WIDTH];
	GameObject[,] stageOhajikiObj = new GameObject[STAGE_HEIGHT, STAGE_WIDTH];

	//選んだステージ (1 から 50)
	int choiceStageNum = 1;
	int ohajikiLiveNum;
	//次の Update でステージを並べる
	bool setStageFlag = true;
	bool tutrialFlag;

	public bool[,] GetStageInfo(){
		return stageInfo;
	}

	public void SetStageInfo(bool[,] info){
		stageInfo = info;
	}

	public GameObject GetStageOhajikiObj(int y, int x){
		return stageOhajikiObj [y, x];
	}

	public void SetStageOhajikiObj(GameObject obj, int y, int x){
		stageOhajikiObj [y, x] = obj;
	}

	public int GetChoiceStageNum(){
		return choiceStageNum;
	}

	public bool GetStageClear(){
		return manager.GetStageCrear (choiceStageNum - 1);
	}

	/// <summary>
	/// Counts a removal only for the stage chosen now; one piece left clears it.
	/// </summary>
	public void ReduceOhajikiLiveNum(int num){
		if (num == choiceStageNum) {
			ohajikiLiveNum -= 1;
			if (ohajikiLiveNum == 1) {
				manager.SetStageCrear (choiceStageNum - 1);
				clearName.SetShow (true);
			}
		}
	}

	public void QuitTutrial(){
		// まだ始まっていないチュートリアルも止める
		tutrialFlag = false;
		finger_Tutrial.QuitTutrial ();
	}

	public void AgainTutrial(){
		if (choiceStageNum == 1) {
			finger_Tutrial.PlayTutrial ();
		}
	}

	void setStage(){
		finger_Tutrial.QuitTutrial ();
		foreach (GameObject obj in stageOhajikiObj) {
			if (obj != null) {
				Destroy (obj);
			}
		}

		stageInfo = stage.getStageInfo (choiceStageNum);
		ohajikiLiveNum = 0;
		int colorCnt = 0;
		for (int i = 0; i < STAGE_HEIGHT; i++) {
			for (int j = 0; j < STAGE_WIDTH; j++) {
				if (stageInfo [i, j]) {
					Vector3 createPos = new Vector3 ((j - 2) * 0.96f, (i - 2) * 0.96f, 0);
					stageOhajikiObj [i, j] = Instantiate (OhajikiObj, createPos, Quaternion.Euler (0, 0, 0)) as GameObject;
					Ohajiki ohajiki = stageOhajikiObj [i, j].GetComponent<Ohajiki> ();
					ohajiki.SetPos (new Vector2 (j, i));
					// Q_Creator と同じく Blue から Purple まで順に
					ohajiki.SetColor (colorBox [colorCnt]);
					colorCnt = (colorCnt + 1) % colorBox.Length;
					ohajikiLiveNum += 1;
				} else {
					stageOhajikiObj [i, j] = null;
				}
			}
		}

		stageNum.ChangeText (choiceStageNum);
		stageDitail.ChangeText (stage.getStageDitail (choiceStageNum), stage.getStageDifficulty (choiceStageNum));
		clearName.SetShow (false);
		tryAgainName.SetShow (false);
		tutrialFlag = true;
	}

	/// <summary>
	/// Try Again needs more than one piece on the board, none moving or flying off, and none that
	/// can flick.
	/// </summary>
	void checkTryAgain(){
		int left = 0;
		bool moving = false;
		bool canFlick = false;
		foreach (GameObject obj in stageOhajikiObj) {
			if (obj != null) {
				Ohajiki ohajiki = obj.GetComponent<Ohajiki> ();
				left += 1;
				if (ohajiki.GetDirection () != Ohajiki.Direction.Stand) {
					moving = true;
				} else if (ohajiki.CheckCanFlick ()) {
					canFlick = true;
				}
			}
		}
		// 飛んでいるおはじきは盤から外れているが、まだ数に入っている
		if (left > 1 && left == ohajikiLiveNum && !moving && !canFlick) {
			tryAgainName.SetShow (true);
		}
	}

	void OnGUI(){
		if (Event.current.type == EventType.MouseDown && !setStageFlag) {
			if (ClearNameObj.activeSelf) {
				// 次のステージへ (50 の次は 1)、曲もそのステージのものに
				choiceStageNum = choiceStageNum % stage.getStageMaxNum () + 1;
				bgmManager.StopBGM ();
				setStageFlag = true;
			} else if (TryAgainNameObj.activeSelf) {
				setStageFlag = true;
			}
		}
	}

	// Use this for initialization
	void Start () {
		stage = gameObject.GetComponent<Stage> ();
		stageNum = StageNumObj.GetComponent<StageNum> ();
		stageDitail = StageDitailObj.GetComponent<StageDitail> ();
		clearName = ClearNameObj.GetComponent<ClearName> ();
		tryAgainName = TryAgainNameObj.GetComponent<TryAgainName> ();
		finger_Tutrial = Finger_TutrialObj.GetComponent<Finger_Tutrial> ();

		GameObject managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager> ();
		GameObject bgmObj = GameObject.FindWithTag ("BgmManager");
		bgmManager = bgmObj.GetComponent<BgmManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		// Stage の Start が盤を埋めた後、最初の Update で並べる。おはじきの Start は次のフレーム
		if (setStageFlag) {
			setStage ();
			setStageFlag = false;
			return;
		}
		if (tutrialFlag) {
			tutrialFlag = false;
			AgainTutrial ();
		}
		if (!ClearNameObj.activeSelf && !TryAgainNameObj.activeSelf) {
			checkTryAgain ();
		}
	}
}
