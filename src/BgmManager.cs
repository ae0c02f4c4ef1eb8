/*
 * Picks and plays background music for the current scene through the one AudioSource on this
 * object, which persists across scene loads. Update polls the loaded scene name every frame. In
 * the Game scene it asks the tagged StageManager for the chosen stage number, and PlayGame maps
 * that number to a clip by range. The Play methods start playback only when the source is idle.
 * StopBGM stops the music and clears speeker, which suspends the polling for one frame.
 */
using UnityEngine;

public class BgmManager : MonoBehaviour {

    public AudioClip BgmTitleClip;
    public AudioClip BgmChallengeClip;

    public AudioClip BgmGame0Clip;
    public AudioClip BgmGame1Clip;
    public AudioClip BgmGame2Clip;
    public AudioClip BgmGame3Clip;
    public AudioClip BgmGame4Clip;
    public AudioClip BgmGame5Clip;
    public AudioClip BgmGame6Clip;
    public AudioClip BgmGame7Clip;
    public AudioClip BgmGame8Clip;

    private AudioSource audioSource;

    private StageManager stageManager;

    /// <summary>
    /// When false, the next Update only sets this back to true, so for one frame after StopBGM the
    /// scene switch does not call Play again.
    /// </summary>
    private bool speeker = true;

    public void PlayTitle(){
        audioSource.clip = BgmTitleClip;

        // Play is skipped while the source is already playing, so calling this every frame does
        // not restart the track.
        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    public void PlayChallenge()
    {
        audioSource.clip = BgmChallengeClip;

        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    public void StopBGM(){
        audioSource.Stop();
        speeker = false;
    }

    /// <summary>
    /// Stage numbers 3 and below use Game0, then 4–6 Game1, 7–10 Game2, 11–15 Game3, 16–21 Game4,
    /// 22–28 Game5, 29–36 Game6, 37–45 Game7, and anything above 45 Game8; for example, stage 12
    /// falls through to Game3.
    /// </summary>
    public void PlayGame(int stageNum){

        
        if (stageNum <= 1)
        {
            audioSource.clip = BgmGame0Clip;
        }
        else if (stageNum <= 3)
        {
            audioSource.clip = BgmGame0Clip;
        }
        else if (stageNum <= 6)
        {
            audioSource.clip = BgmGame1Clip;
        }
        else if (stageNum <= 10)
        {
            audioSource.clip = BgmGame2Clip;
        }
        else if (stageNum <= 15)
        {
            audioSource.clip = BgmGame3Clip;
        }
        else if (stageNum <= 21)
        {
            audioSource.clip = BgmGame4Clip;
        }
        else if (stageNum <= 28)
        {
            audioSource.clip = BgmGame5Clip;
        }
        else if (stageNum <= 36)
        {
            audioSource.clip = BgmGame6Clip;
        }
        else if (stageNum <= 45)
        {
            audioSource.clip = BgmGame7Clip;
        }
        else
        {
            audioSource.clip = BgmGame8Clip;
        }

        if (!audioSource.isPlaying)
        {
            audioSource.Play();
        }
    }

    // Use this for initialization
    void Start () {

        DontDestroyOnLoad(gameObject);
        audioSource = gameObject.GetComponent<AudioSource>();
        // The title track starts straight away at launch, before the first Update poll.
        PlayTitle();

    }
	
	// Update is called once per frame
	void Update () {

        if (speeker)
        {
            string nowScene = Application.loadedLevelName;

            switch (nowScene)
            {
                case "Title":
                    PlayTitle();
                    break;

                case "Game":
                    // This runs every frame in the Game scene and needs an object tagged
                    // StageManager to be present.
                    GameObject stageManagerObj = GameObject.FindWithTag("StageManager");
                    stageManager = stageManagerObj.GetComponent<StageManager>();
                    int nowStageNum = stageManager.GetChoiceStageNum();
                    PlayGame(nowStageNum);
                    break;

                case "Challenge":
                    PlayChallenge();
                    break;
            }
        }
        else
        {
            speeker = true;
        }

    }
}
