/*
 * Shows a stage number and restyles it every frame from StageManager's clear flag. A cleared stage
 * turns the text black and switches the linked Star on, and an uncleared one turns it white and
 * switches the Star off.
 */
using UnityEngine;

public class StageNum : MonoBehaviour {
    public GameObject StageManagerObj;
    private StageManager stageManager;
    public GameObject StarObj;
    private Star star;
    private TextMesh textMesh;

    public void ChangeText(int  stageNum){
        textMesh.text = stageNum.ToString();
    }

    void changeClear(){

        // Only the RGB channels are replaced, so the text keeps its alpha.
        Color color = textMesh.color;

        if (stageManager.GetStageClear())
        {
            color.r = 0.0f;
            color.g = 0.0f;
            color.b = 0.0f;

            textMesh.color = color;

            star.Set(true);
        }
        else
        {
            color.r = 1.0f;
            color.g = 1.0f;
            color.b = 1.0f;

            textMesh.color = color;

            star.Set(false);
        }

    }

    void Awake(){
        // All three references come from inspector-assigned objects and are cached once here.
        stageManager = StageManagerObj.GetComponent<StageManager>();
        textMesh = gameObject.GetComponent<TextMesh>();
        star = StarObj.GetComponent<Star>();
    }

    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        changeClear();

    }
}
