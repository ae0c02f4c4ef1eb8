/*
 * Runs the challenge timer as five lamps, each worth timeRimit / 5 seconds, parented under the
 * children "Ramp 0" to "Ramp 4". Lamps start empty and RedyAnimation lights one per readyAllTime /
 * 5 seconds; while Playing, Update counts down the top lamp, removes it when it runs out and calls
 * GameOver on ChallengeManager once none remain. addTime, addClearTime and Penalty let puzzle
 * results add lamps, refill them or cut time, and all lamps are recolored to match how many are
 * lit.
 */
using UnityEngine;

public class TimeRamp : MonoBehaviour {
	public GameObject ChallengeManagerObj;
	private ChallengeManager challengeManager;

	public GameObject EffectManagerObj;
	private EffectManager effectManager;

	public GameObject LightColorBlue;
	public GameObject LightColorGreen;
	public GameObject LightColorYellow;
	public GameObject LightColorOrange;
	public GameObject LightColorRed;

	public GameObject timeValueObj;
	private TextMesh timeValue;
	public float timeRimit;
	public float penalty;
	public float readyAllTime;

	private SoundManager soundManager;
	private AudioSource audioSource;

	GameObject childRampObj;

	GameObject[] rampLightObj = new GameObject[5];

	/// <summary>
	/// time is what is left of the top lamp; life is the count of lit lamps, 0–5, which fill
	/// rampLightObj from index 0 to life − 1.
	/// </summary>
	float time;
	float setDivideTime;
	int life=0;

	float readyTime;
	float setDivideReadyTime;

	public int GetLife(){
		return life;
	}

	public void RedyAnimation(){
		readyTime -= Time.deltaTime;
		if (readyTime <= 0.0f) {
			addTime ();
			readyTime = setDivideReadyTime;
		}
		ChangeRampColor ();
		// Shows lamp-seconds, e.g. timeRimit 50 with 3 lamps lit shows 30.
		timeValue.text = ((timeRimit / rampLightObj.Length) * life).ToString ();
	}

	/// <summary>
	/// Fills every slot with a blue lamp and starts a full first lamp.
	/// </summary>
	void Init(){
		life = rampLightObj.Length;
		setDivideTime = timeRimit / life;
		time = setDivideTime;


		for (int i = 0; i < rampLightObj.Length; i++) {
			childRampObj = gameObject.transform.FindChild ("Ramp " + i.ToString ()).gameObject;

			rampLightObj [i] = Instantiate (LightColorBlue, childRampObj.transform.position,
				childRampObj.transform.rotation)as GameObject;
			rampLightObj[i].transform.parent = childRampObj.transform;
		}
	}

	// Use this for initialization
	void Start () {
		challengeManager = ChallengeManagerObj.GetComponent<ChallengeManager> ();
		effectManager = EffectManagerObj.GetComponent<EffectManager> ();
		timeValue = timeValueObj.GetComponent<TextMesh> ();

		GameObject soundObj = GameObject.FindWithTag ("SoundManager");
		soundManager = soundObj.GetComponent<SoundManager>();
		audioSource = this.gameObject.GetComponent<AudioSource> ();

		life = rampLightObj.Length;
		setDivideTime = timeRimit / life;
		time = setDivideTime;

		// life is briefly 5 so both per-lamp durations divide by the lamp count, then set to 0 so
		// no lamps are lit at first.
		setDivideReadyTime = readyAllTime / life;
		readyTime = setDivideReadyTime;
		life = 0;


	}
	
	// Update is called once per frame
	void Update () {
		ChallengeManager.Stats stats = challengeManager.GetStats ();
		switch (stats) {
		case ChallengeManager.Stats.Reserve:
			break;
		case ChallengeManager.Stats.Ready:
			break;
		case ChallengeManager.Stats.Playing:
			time -= Time.deltaTime;
			// e.g. timeRimit 50, life 5, time 7.3: 10 × 5 − (10 − 7.3) = 47.3, shown as 48 by
			// CeilToInt.
			float leftTime = (timeRimit / rampLightObj.Length) * life - ( setDivideTime - time);
			int showSec = Mathf.CeilToInt(leftTime);
			if (showSec < 0) {
				showSec = 0;
			}
			timeValue.text = showSec.ToString ();
			// Overshoot below zero, from Penalty too, is dropped: the next lamp starts full.
			if (time <= 0.0f) {
				reduceLife ();
				time = setDivideTime;
			}

			// Warning sound grows louder as lamps run out: 0.25 at three, 0.65 at two, 1.0 at one,
			// stopped otherwise.
			if (life == 3) {
				audioSource.volume = 0.25f;

				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			} else if (life == 2) {
				audioSource.volume = 0.65f;

				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			} else if (life == 1) {
				audioSource.volume = 1.0f;

				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			} else {
				audioSource.Stop ();
			}
			ChangeRampColor ();
			break;
		case ChallengeManager.Stats.GameOver:
			break;
		}
	}

	/// <summary>
	/// Removes the top lamp with sound and effect; at zero lamps, or if life was already 0, it ends
	/// the challenge.
	/// </summary>
	void reduceLife(){
		if (life != 0) {
			if(rampLightObj[life-1] != null){
				soundManager.Play_ReduceLife ();
				effectManager.DestroyRamp (rampLightObj [life - 1].transform.position);
				Destroy (rampLightObj [life - 1]);
			}
			life -= 1;
		}		
		if (life <= 0) {
			soundManager.Play_EndChallenge ();
			challengeManager.GameOver ();
		}
	}

	public void ChangeSprite(GameObject obj, GameObject colorObj){
		if (obj != null) {
			obj.GetComponent<SpriteRenderer> ().sprite = colorObj.GetComponent<SpriteRenderer> ().sprite;
		}
	}

	/// <summary>
	/// Recolors every existing lamp to the color for the current count; at life 0 nothing changes.
	/// </summary>
	public void ChangeRampColor(){
		switch (life) {
		case 5:
			foreach (GameObject lightRamp in rampLightObj) {
				ChangeSprite (lightRamp, LightColorBlue);
			}
			break;
		case 4:
			foreach (GameObject lightRamp in rampLightObj) {
				ChangeSprite (lightRamp, LightColorGreen);
			}
			break;
		case 3:
			foreach (GameObject lightRamp in rampLightObj) {
				ChangeSprite (lightRamp, LightColorYellow);
			}
			break;
		case 2:
			foreach (GameObject lightRamp in rampLightObj) {
				ChangeSprite (lightRamp, LightColorOrange);
			}
			break;
		case 1:
			foreach (GameObject lightRamp in rampLightObj) {
				ChangeSprite (lightRamp, LightColorRed);
			}
			break;
		}
	}

	GameObject SelectLightColor(){
		GameObject ret;
		switch (life) {
		case 5:
			ret = LightColorBlue;
			break;
		case 4:
			ret = LightColorGreen;
			break;
		case 3:
			ret = LightColorYellow;
			break;
		case 2:
			ret = LightColorOrange;
			break;
		case 1:
			ret = LightColorRed;
			break;
		default:
			ret = null;
			Debug.Log ("SelectRampColorErer");
			break;
		}
		return ret;
	}

	/// <summary>
	/// Resets the top lamp's time and lights lamps until all five are lit; when already full only
	/// the reset happens.
	/// </summary>
	public void addClearTime(){
			time = setDivideTime;
		do{
			
			if (life < rampLightObj.Length) {
				life += 1;
				childRampObj = gameObject.transform.FindChild ("Ramp " + (life-1).ToString ()).gameObject;

				GameObject lightObj = SelectLightColor ();

				rampLightObj [life-1] = Instantiate (lightObj, childRampObj.transform.position,
					childRampObj.transform.rotation)as GameObject;
				rampLightObj[life-1].transform.parent = childRampObj.transform;
				rampLightObj [life - 1].transform.localScale = childRampObj.transform.localScale;
			}
			
		}while(life < rampLightObj.Length);
	}

	/// <summary>
	/// Lights the next slot in the color for the new count, adding timeRimit / 5 to the shown time;
	/// with all five lit it refills the top lamp instead.
	/// </summary>
	public void addTime(){
		if (life < rampLightObj.Length) {
			life += 1;
			childRampObj = gameObject.transform.FindChild ("Ramp " + (life-1).ToString ()).gameObject;

			GameObject lightObj = SelectLightColor ();

			rampLightObj [life-1] = Instantiate (lightObj, childRampObj.transform.position,
				childRampObj.transform.rotation)as GameObject;
			rampLightObj[life-1].transform.parent = childRampObj.transform;
			rampLightObj [life - 1].transform.localScale = childRampObj.transform.localScale;
		} else {
			time = setDivideTime;
		}
	}


	/// <summary>
	/// Cuts the top lamp's remaining seconds; if this takes time to zero or below, the next Playing
	/// update removes a lamp.
	/// </summary>
	public void Penalty(){
		time -= penalty;
	}


}
