using UnityEngine;

public class HighScoreValue : MonoBehaviour {
	private Manager manager;
	TextMesh txMesh;

	int highScore;

	// Use this for initialization
	void Start () {
		txMesh = gameObject.GetComponent<TextMesh> ();
		GameObject managerObj = GameObject.FindWithTag ("Manager");
		manager = managerObj.GetComponent<Manager>();

		// Read only once in Start, so a record set during this run is not shown here.
		highScore = manager.GetHighScore ();
		txMesh.text = highScore.ToString ();

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
