using UnityEngine;

public class LevelValue : MonoBehaviour {
	public GameObject ChallengeManagerObj;
	private ChallengeManager challengeManager;

	TextMesh txMesh;

	// Use this for initialization
	void Start () {
		txMesh = gameObject.GetComponent<TextMesh> ();
		challengeManager = ChallengeManagerObj.GetComponent<ChallengeManager> ();
	}
	
	// Update is called once per frame
	void Update () {
		int level = challengeManager.GetLevel ();
		txMesh.text = level.ToString ();
		// After the text is set, the object deactivates itself once level 9 is reached. Update
		// then stops, so the text stays at 9.
		if (level == 9) {
			gameObject.SetActive (false);
		}
	}
}
