using UnityEngine;

/// <summary>
/// Shows or hides the whole high score object.
/// </summary>
public class HighScore : MonoBehaviour {
	public void SetShow(bool set){
		gameObject.SetActive (set);
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
