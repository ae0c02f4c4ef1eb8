using UnityEngine;

/// <summary>
/// The tutorial finger of stage 1: it shows the first movable piece's guides and moves from the
/// piece one cell toward the centre of the board, again and again, lighting the guide it crosses.
/// </summary>
public class Finger_Tutrial : MonoBehaviour {
	public GameObject StageManagerObj;
	private StageManager stageManager;

	private Ohajiki ohajiki;
	private Vector3 startPos;
	private Vector3 endPos;

	float pastTime;
	float setTime = 1.0f;

	public void PlayTutrial(){
		QuitTutrial ();
		for (int i = 0; i < 5; i++) {
			for (int j = 0; j < 5; j++) {
				GameObject obj = stageManager.GetStageOhajikiObj (i, j);
				if (ohajiki == null && obj != null && obj.GetComponent<Ohajiki> ().CheckCanFlick ()) {
					ohajiki = obj.GetComponent<Ohajiki> ();
				}
			}
		}
		if (ohajiki == null) {
			return;
		}
		ohajiki.PlayTutrial ();

		// 中央の行にいなければ縦、いれば横に 1 マス
		Vector2 pos = ohajiki.GetPos ();
		startPos = ohajiki.transform.position;
		endPos = startPos;
		if (pos.y != 2) {
			endPos.y += (pos.y < 2) ? 0.96f : -0.96f;
		} else {
			endPos.x += (pos.x < 2) ? 0.96f : -0.96f;
		}
		pastTime = 0.0f;
		transform.position = startPos;
		gameObject.SetActive (true);
	}

	public void QuitTutrial(){
		if (ohajiki != null) {
			ohajiki.EndTutrial ();
		}
		ohajiki = null;
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		stageManager = StageManagerObj.GetComponent<StageManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		pastTime += Time.deltaTime;
		if (pastTime > setTime) {
			pastTime = 0.0f;
		}
		transform.position = Vector3.Lerp (startPos, endPos, pastTime / setTime);
		ohajiki.Tutrial_ChangeAnimation (startPos, transform.position);
	}
}
