/*
 * Shows a stage difficulty on the attached TextMesh by writing the level's name and tinting it.
 * The colour moves from blue through cyan, green, yellow, orange and red to magenta as difficulty
 * rises. Awake caches the TextMesh, so StageDitail can call SetTextColor from its ChangeText.
 */
using UnityEngine;

public class StageDifficulty : MonoBehaviour {

    private TextMesh textMesh;

    public void SetTextColor(Stage.Difficulty difficulty){

        // The current colour is copied and only its r, g and b are overwritten, so the existing
        // alpha is kept.
        Color color = textMesh.color;

        switch (difficulty) {
        case Stage.Difficulty.VeryEasy:

            textMesh.text = "VeryEasy";
            color.r = 0.0f;
            color.g = 0.5f;
            color.b = 1.0f;

            textMesh.color = color;

            break;
        case Stage.Difficulty.Easy:

            textMesh.text = "Easy";
            color.r = 0.0f;
            color.g = 1.0f;
            color.b = 1.0f;

            textMesh.color = color;

            break;
        case Stage.Difficulty.Normal:

            textMesh.text = "Normal";
            color.r = 0.0f;
            color.g = 1.0f;
            color.b = 0.0f;

            textMesh.color = color;

            break;

        case Stage.Difficulty.Careful:

            textMesh.text = "Careful";
            color.r = 1.0f;
            color.g = 1.0f;
            color.b = 0.0f;

            textMesh.color = color;

            break;
        case Stage.Difficulty.Hard:

            textMesh.text = "Hard";
            color.r = 1.0f;
            color.g = 0.5f;
            color.b = 0.0f;

            textMesh.color = color;

            break;

        case Stage.Difficulty.VeryHard:

            textMesh.text = "VeryHard";
            color.r = 1.0f;
            color.g = 0.0f;
            color.b = 0.0f;

            textMesh.color = color;

            break;
        case Stage.Difficulty.Extreme:
            
            textMesh.text = "Extreme";
            color.r = 1.0f;
            color.g = 0.0f;
            color.b = 1.0f;

            textMesh.color = color;

            break;

        // A value outside the seven named levels leaves both text and colour unchanged and only
        // logs.
        default:
            Debug.Log("error");
            break;
        }
    }

    /// <summary>
    /// Caching in Awake makes the TextMesh ready before any Start runs, so callers can use
    /// SetTextColor from their own Start onward.
    /// </summary>
    void Awake(){
        textMesh = gameObject.GetComponent<TextMesh>();
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
