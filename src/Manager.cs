using UnityEngine;

/// <summary>
/// Keeps the stage clears and the high score in PlayerPrefs across scenes, and opens the Game scene.
/// </summary>
public class Manager : MonoBehaviour {
	public GameObject BgmManagerObj;

	//ステージ番号は 0 から 49
	public bool GetStageCrear(int i){
		return PlayerPrefs.GetInt ("StageCrear" + i, 0) == 1;
	}

	public void SetStageCrear(int i){
		PlayerPrefs.SetInt ("StageCrear" + i, 1);
		PlayerPrefs.Save ();
	}

	public int GetHighScore(){
		return PlayerPrefs.GetInt ("HighScore", 0);
	}

	public void SetHighScore(int score){
		PlayerPrefs.SetInt ("HighScore", score);
		PlayerPrefs.Save ();
	}

	public void GoGameScene(){
		// 曲を止めて、Game の曲から始める
		BgmManagerObj.GetComponent<BgmManager> ().StopBGM ();
		Application.LoadLevel ("Game");
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
