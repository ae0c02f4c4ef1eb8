/*
 * Tints a guide line to match how many time lamps are lit and fades it out after the challenge
 * ends. Each frame, life 5 down to 1 picks the blue, green, yellow, orange or red sprite; at life
 * 0 during GameOver the alpha falls over setTime seconds, then the object destroys itself.
 */
using UnityEngine;

public class FieldGuideLine : MonoBehaviour {
	public GameObject TimeRampObj;
	private TimeRamp timeRamp;
	public GameObject ChallengeManagerObj;
	private ChallengeManager challengeManager;
	public Sprite spBulue;
	public Sprite spYellow;
	public Sprite spGreen;
	public Sprite spOrange;
	public Sprite spRed;
	public Sprite spPurple;
	private SpriteRenderer spRenderer;

	float setTime = 3.0f;
	float pastTime;

	public void OnAnimationFinish(){
		Destroy (gameObject.GetComponent<Animator> ());
	}

	void Start () {
		challengeManager = ChallengeManagerObj.GetComponent<ChallengeManager> ();
		timeRamp = TimeRampObj.GetComponent<TimeRamp> ();
		spRenderer = gameObject.GetComponent<SpriteRenderer> ();
		pastTime = setTime;
	}
	
	void Update () {
		ChallengeManager.Stats stats = challengeManager.GetStats ();
		int tLife = timeRamp.GetLife ();
		switch (tLife) {
		case 0:
			if (stats == ChallengeManager.Stats.GameOver) {
				pastTime -= Time.deltaTime;
				Color setColor = spRenderer.color;
				// pastTime starts at setTime, so alpha runs from 1 to 0; e.g. 1.5 s into a 3 s
				// fade, alpha = 1.5 / 3 = 0.5.
				setColor.a = pastTime / setTime;
				spRenderer.color = setColor;
				if(pastTime < 0.0f){
					Destroy (this.gameObject);
				}
			}			
			break;
		case 1:
			spRenderer.sprite = spRed;
			break;
		case 2:
			spRenderer.sprite = spOrange;
			break;
		case 3:
			spRenderer.sprite = spYellow;
			break;
		case 4:
			spRenderer.sprite = spGreen;
			break;
		case 5:
			spRenderer.sprite = spBulue;
			break;
		}

	}
}
