/*
 * Keeps the running challenge score on the TextMesh and saves it to Manager when CheckRecord finds
 * it above the stored high score; GetEffectPosition tells Q_Creator where to show its score popup.
 */
using UnityEngine;

public class ScoreValue : MonoBehaviour {
	private Manager manager;
	TextMesh txMesh;
	private int score;

	public void CheckRecord(){
		int hiscore = manager.GetHighScore ();
		if (score > hiscore) {
			manager.SetHighScore (score);
		}
	}

	public Vector3 GetEffectPosition(){
		// Later checks override earlier ones: 150 gives 1.85, then 2.0; 10000 and up gives 1.60.
		Vector3 epos = new Vector3 (1.50f, -3.75f, 0.0f);
		if (score == 10) {
			epos.x = 1.65f;
		}
		if (score > 10) {
			epos.x = 1.85f;
		}
		if (score >= 100 && score < 200) {
			epos.x = 2.0f;
		}
		if (score >= 200) {
			epos.x = 2.20f;
		}
		if (score >= 1000) {
			epos.x = 2.59f;
		}
		if (score >= 10000) {
			epos.x = 1.60f;
		}
		return epos;
	}

	public void AddScore(int add){
		score +=  add;
		txMesh.text = score.ToString ();
	}
	
	// Use this for initialization
	void Start () {
		GameObject managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager>();
		txMesh = gameObject.GetComponent<TextMesh> ();
		score = 0;
		txMesh.text = score.ToString ();
	}
	
	// Update is called once per frame
	void Update () {
	}
}
