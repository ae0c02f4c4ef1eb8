using UnityEngine;

/// <summary>
/// Plays the sound effects that outlive a scene, each with its own clip on one AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour {
	public AudioClip TapTitleClip;
	public AudioClip CountReadyClip;
	public AudioClip StartChallengeClip;
	public AudioClip ReduceLifeClip;
	public AudioClip EndChallengeClip;

	private AudioSource audioSource;

	public void Play_TapTitle(){
		play (TapTitleClip);
	}

	public void Play_CountReady(){
		play (CountReadyClip);
	}

	public void Play_StartChallenge(){
		play (StartChallengeClip);
	}

	public void Play_ReduceLife(){
		play (ReduceLifeClip);
	}

	public void Play_EndChallenge(){
		play (EndChallengeClip);
	}

	void play(AudioClip clip){
		audioSource.clip = clip;
		audioSource.Play ();
	}

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		audioSource = gameObject.GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
