/*
 * Shows a stage's description on its own TextMesh and passes the difficulty to the StageDifficulty
 * component on a linked object. Both references are resolved in Awake.
 */
using UnityEngine;

public class StageDitail : MonoBehaviour {
    public GameObject StageDifficultyObj;
    private StageDifficulty stageDifficulty;

    private TextMesh textMesh;

    public void ChangeText(string stageDitail, Stage.Difficulty difficulty){
        textMesh.text = stageDitail;
        stageDifficulty.SetTextColor(difficulty);
    }

    void Awake(){
        // StageDifficultyObj must be assigned in the inspector and carry a StageDifficulty
        // component.
        stageDifficulty = StageDifficultyObj.GetComponent<StageDifficulty>();
        textMesh = gameObject.GetComponent<TextMesh>();
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
