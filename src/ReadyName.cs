/*
 * A tappable label that runs the challenge countdown. A mouse press on its collider sets the Ready
 * state, plays its sound and moves it; after that each setTime tick shows 3, 2, 1 with a count
 * sound, then a white "GO !!" that sets Playing and grows to font size 60, and the next tick
 * destroys the label. Before the tap the same timer keeps cycling, so the label fades out and back
 * every second.
 */
using UnityEngine;

public class ReadyName : MonoBehaviour {
	public GameObject ChallengeManagerObj;
	private ChallengeManager challengeManager;
	private SoundManager soundManager;

	private AudioSource audioSource;

	int setFontSize = 1;
	bool setFont;
	int readyCnt = 3;
	TextMesh txMesh;
	bool ready;

	float setTime = 1.0f;
	float pastTime;

	void OnGUI(){
		// マウスのダウンを検出.
		if( Event.current.type == EventType.MouseDown ){
			Vector2 wsPos = Camera.main.ScreenToWorldPoint( Input.mousePosition );

			Collider2D [] Hits = Physics2D.OverlapPointAll( wsPos );
			if( Hits.Length > 0 ){
				foreach( Collider2D hit in Hits ){

					if (hit.gameObject == this.gameObject) {
						if (ready == false) {
							audioSource.volume = 0.30f;
							audioSource.Play ();							

							challengeManager.SetStats(ChallengeManager.Stats.Ready);

							transform.position = new Vector3(0,-0.08f,0);						
							ready = true;
							// Zeroing pastTime makes the next Update tick at once, so "3" appears
							// right after the tap.
							pastTime = 0.0f;}
					}

				}
			}
		}	
	}
	// Use this for initialization
	void Start () {
		challengeManager = ChallengeManagerObj.GetComponent<ChallengeManager> ();
		audioSource = this.gameObject.GetComponent<AudioSource> ();

		GameObject soundObj = GameObject.FindWithTag ("SoundManager");
		soundManager = soundObj.GetComponent<SoundManager>();

		txMesh = gameObject.GetComponent<TextMesh> ();

		pastTime = setTime;
	}
	
	// Update is called once per frame
	void Update () {
		pastTime -= Time.deltaTime;

		if (pastTime < 0.0f) {
			pastTime = setTime;
			if (ready) {
				if (readyCnt > 0) {
					soundManager.Play_CountReady ();
					txMesh.text = readyCnt.ToString ();
					readyCnt -= 1;
				} else if (readyCnt == 0) {
					soundManager.Play_StartChallenge ();

					txMesh.fontSize = 42;
					Color setColor = txMesh.color;
					setColor.r = 1.0f;
					setColor.g = 1.0f;
					setColor.b = 1.0f;
					txMesh.color = setColor;
					txMesh.text = "GO !!";
					challengeManager.SetStats(ChallengeManager.Stats.Playing);
					setFont = true;
					readyCnt -= 1;
				} else {
					Destroy (this.gameObject);
				}
			}
		}

		Color textColor = txMesh.color;
		// Alpha follows the time left in the tick, so each number fades from full to clear over
		// its second.
		textColor.a = pastTime / setTime;
		txMesh.color = textColor;

		// Grows one point per frame until size 60, only after "GO !!" is shown.
		if (setFont) {
			if (txMesh.fontSize < 60) {
				txMesh.fontSize += setFontSize;
			}
		}
	}
}
