// The example host's scenes, built in code in place of the engine's scene files, wired as the
// game's scripts read them. The art and sounds are blank placeholders: named sprites and clips.
using UnityEngine;

/// <summary>
/// Builds each scene's objects and joins their public fields by hand, the way the game scripts
/// expect to find them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This order is the colour index the scripts use for their per-colour arrays, for example
    /// DestroyAnimation's break effects.
    /// </summary>
    static readonly string[] colors = { "Blue", "Green", "Yellow", "Orange", "Red", "Purple" };

    /// <summary>
    /// Maps scene names to builders; Program.Run accepts "load" only for these keys, and Main
    /// starts at "Title".
    /// </summary>
    public static void Register()
    {
        Host.Scenes["Title"] = Title;
        Host.Scenes["Game"] = Game;
        Host.Scenes["Challenge"] = Challenge;
    }

    public static void Title()
    {
        camera();
        // The BgmManager and Manager tags are what StageManager and ChallengeManager look up in
        // Start. Game and Challenge build neither object, so they rely on the ones made here.
        GameObject bgmObj = obj("BgmManager", "BgmManager");
        bgmObj.AddComponent<AudioSource>();
        BgmManager bgm = bgmObj.AddComponent<BgmManager>();
        bgm.BgmTitleClip = new AudioClip("bgm_title");
        bgm.BgmChallengeClip = new AudioClip("bgm_challenge");
        // The nine fields BgmGame0Clip to BgmGame8Clip are set through wire, because their names
        // are built in the loop.
        for (int i = 0; i <= 8; i++) wire(bgm, "BgmGame" + i + "Clip", new AudioClip("bgm_game" + i));

        // Manager holds the music object, so GoGameScene can stop the music before loading Game.
        obj("Manager", "Manager").AddComponent<Manager>().BgmManagerObj = bgmObj;
        GameObject soundObj = obj("SoundManager", "SoundManager");
        soundObj.AddComponent<AudioSource>();
        SoundManager sound = soundObj.AddComponent<SoundManager>();
        sound.TapTitleClip = new AudioClip("tap_title");
        sound.CountReadyClip = new AudioClip("count_ready");
        sound.StartChallengeClip = new AudioClip("start_challenge");
        sound.ReduceLifeClip = new AudioClip("reduce_life");
        sound.EndChallengeClip = new AudioClip("end_challenge");

        obj("AspectManager").AddComponent<AspectManager>();
        obj("TapCheck").AddComponent<TapCheck>();
        text("StartName", "Tap to Start", 0, -2).AddComponent<StartName>();
        text("HighScoreValue", "", 0, -3).AddComponent<HighScoreValue>();
        GameObject completeEffect = obj("CompleteEffect");
        completeEffect.AddComponent<SpriteRenderer>().sprite = new Sprite("complete_effect");
        // Complete gets the effect sprite object that is built just above it.
        text("Complete", "", 0, -3.5f).AddComponent<Complete>().CompleteEffectObj = completeEffect;
    }

    public static void Game()
    {
        camera();
        field();
        obj("EffectManager", "EffectManager").AddComponent<EffectManager>().FlickBeforeObj = effect("FlickBefore");
        GameObject stageObj = obj("StageManager", "StageManager");
        // StageManager.Start takes Stage from its own object, so both components must share this
        // one.
        stageObj.AddComponent<Stage>();
        StageManager stageManager = stageObj.AddComponent<StageManager>();
        // StageManager instantiates this prefab once per filled cell.
        stageManager.OhajikiObj = piece<Ohajiki, DestroyAnimation>();

        GameObject star = text("Star", "*", -1.5f, 4);
        star.AddComponent<Star>();
        // StageNumObj is the text object; the StageNum script is added to it afterwards.
        stageManager.StageNumObj = text("StageNum", "", -1, 4);
        StageNum stageNum = stageManager.StageNumObj.AddComponent<StageNum>();
        stageNum.StageManagerObj = stageObj;
        stageNum.StarObj = star;
        stageManager.StageDitailObj = text("StageDitail", "", 0, 4);
        GameObject difficulty = text("StageDifficulty", "", 1, 4);
        difficulty.AddComponent<StageDifficulty>();
        stageManager.StageDitailObj.AddComponent<StageDitail>().StageDifficultyObj = difficulty;

        // LeftHit, ClearName and TryAgainName share one spot at y 3.5, and both scripts are handed
        // the same LeftHit object.
        GameObject leftHit = text("LeftHit", "Leave one piece", 0, 3.5f);
        stageManager.ClearNameObj = text("ClearName", "Clear!!", 0, 3.5f);
        stageManager.ClearNameObj.AddComponent<ClearName>().LeftHitObj = leftHit;
        stageManager.TryAgainNameObj = text("TryAgainName", "Try Again", 0, 3.5f);
        stageManager.TryAgainNameObj.AddComponent<TryAgainName>().LeftHitObj = leftHit;
        stageManager.Finger_TutrialObj = obj("Finger_Tutrial");
        stageManager.Finger_TutrialObj.AddComponent<SpriteRenderer>().sprite = new Sprite("finger");
        // The finger reads pieces through StageManager.GetStageOhajikiObj, so it needs the
        // StageManager object.
        stageManager.Finger_TutrialObj.AddComponent<Finger_Tutrial>().StageManagerObj = stageObj;
    }

    /// <summary>
    /// ChallengeManager.Start reads every *Obj field wired below and finds Manager by tag, so all
    /// of them must be set before the first frame.
    /// </summary>
    public static void Challenge()
    {
        camera();
        field();
        GameObject challengeObj = obj("ChallengeManager");
        ChallengeManager challengeManager = challengeObj.AddComponent<ChallengeManager>();
        GameObject effectObj = obj("EffectManager", "EffectManager");
        EffectManager effectManager = effectObj.AddComponent<EffectManager>();
        effectManager.FlickBeforeObj = effect("FlickBefore");
        // Sets Change_BlueObj through Change_PurpleObj, which ChangeAnimation indexes in colour
        // order.
        foreach (string c in colors) wire(effectManager, "Change_" + c + "Obj", effect("Change_" + c));
        // p = 5, 10 … 40 makes eight popups, one for each AddPoint_NObj field. Each carries a "+N"
        // TextMesh, so it appears in the printed texts.
        for (int p = 5; p <= 40; p += 5)
        {
            GameObject point = effect("AddPoint_" + p);
            point.AddComponent<TextMesh>().text = "+" + p;
            wire(effectManager, "AddPoint_" + p + "Obj", point);
        }
        effectManager.DestroyRampObj = effect("DestroyRamp");

        GameObject rampObj = obj("TimeRamp");
        rampObj.AddComponent<AudioSource>().clip = new AudioClip("warning");
        TimeRamp timeRamp = rampObj.AddComponent<TimeRamp>();
        // Five lamps, Ramp 0 to Ramp 4, sit at x = -1.6, -0.8, 0, 0.8, 1.6 and y 3.2, as children
        // of TimeRamp.
        for (int i = 0; i < 5; i++)
        {
            GameObject ramp = obj("Ramp " + i);
            ramp.transform.position = new Vector3(-1.6f + i * 0.8f, 3.2f);
            ramp.transform.parent = rampObj.transform;
        }
        timeRamp.LightColorBlue = prefab("LightColorBlue");
        timeRamp.LightColorGreen = prefab("LightColorGreen");
        timeRamp.LightColorYellow = prefab("LightColorYellow");
        timeRamp.LightColorOrange = prefab("LightColorOrange");
        timeRamp.LightColorRed = prefab("LightColorRed");
        timeRamp.timeValueObj = text("TimeValue", "", 0, 3.7f);
        timeRamp.timeRimit = 50;
        timeRamp.penalty = 5;
        timeRamp.readyAllTime = 2.5f;
        timeRamp.ChallengeManagerObj = challengeObj;
        timeRamp.EffectManagerObj = effectObj;

        GameObject scoreObj = text("ScoreValue", "", 1.5f, -3.75f);
        scoreObj.AddComponent<ScoreValue>();
        text("LevelValue", "", -1.5f, -3.75f).AddComponent<LevelValue>().ChallengeManagerObj = challengeObj;
        challengeManager.LevelMaxNameObj = text("LevelMaxName", "MAX", -1.5f, -3.75f);
        challengeManager.LevelMaxNameObj.AddComponent<LevelMaxName>();
        challengeManager.HighScoreObj = text("HighScore", "High Score!", 0, -3.3f);
        challengeManager.HighScoreObj.AddComponent<HighScore>();

        // Q_Creator is tagged QCreator and shares its object with ChallengeStage, the Stage
        // subclass that supplies its stored puzzles.
        GameObject qObj = obj("Q_Creator", "QCreator");
        qObj.AddComponent<ChallengeStage>();
        qObj.AddComponent<AudioSource>();
        Q_Creator q_creator = qObj.AddComponent<Q_Creator>();
        q_creator.ChallengeManagerObj = challengeObj;
        q_creator.EffectManagerObj = effectObj;
        // The same builder as Game's piece, but with the Challenge piece and destroy scripts.
        q_creator.OhajikiObj = piece<ChallengeOhajiki, CH_DestroyAnimation>();
        q_creator.TimeRampObj = rampObj;
        q_creator.ScoreValueObj = scoreObj;
        q_creator.ClearClip = new AudioClip("clear");
        q_creator.FailClip = new AudioClip("fail");
        challengeManager.Q_CreatorObj = qObj;
        challengeManager.TimeRampObj = rampObj;
        challengeManager.ScoreValueObj = scoreObj;

        GameObject ready = text("ReadyName", "Ready", 0, 0);
        // The collider gives the Ready text a 2 by 1 area around the screen centre.
        ready.AddComponent<BoxCollider2D>().size = new Vector2(2, 1);
        ready.AddComponent<AudioSource>().clip = new AudioClip("ready");
        ready.AddComponent<ReadyName>().ChallengeManagerObj = challengeObj;

        GameObject guide = obj("FieldGuideLine");
        guide.AddComponent<SpriteRenderer>();
        guide.AddComponent<Animator>();
        FieldGuideLine guideLine = guide.AddComponent<FieldGuideLine>();
        guideLine.TimeRampObj = rampObj;
        guideLine.ChallengeManagerObj = challengeObj;
        // The field is named spBulue, which "sp" + c would not produce, so Blue is set here and
        // skipped in the loop below.
        guideLine.spBulue = new Sprite("guide_Blue");
        foreach (string c in colors) if (c != "Blue") wire(guideLine, "sp" + c, new Sprite("guide_" + c));
    }

    static void camera()
    {
        obj("Main Camera", "MainCamera").AddComponent<Camera>();
    }

    static void field()
    {
        // 4.8 = 5 cells of 0.96, so the collider covers the whole 5 × 5 board.
        obj("Field", "Field").AddComponent<BoxCollider2D>().size = new Vector2(4.8f, 4.8f);
    }

    static GameObject obj(string name, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        return go;
    }

    /// <summary>
    /// A text object at (x, y); ScreenText lists it by name while its text is not empty.
    /// </summary>
    static GameObject text(string name, string text, float x, float y)
    {
        GameObject go = obj(name);
        go.transform.position = new Vector3(x, y);
        go.AddComponent<TextMesh>().text = text;
        return go;
    }

    /// <summary>A prefab: kept inactive, out of play, with a placeholder sprite.</summary>
    static GameObject prefab(string name, string tag = "Untagged")
    {
        // The sprite is named after the object, so ScreenText's sprite list shows the effect's own
        // name.
        GameObject go = obj(name, tag);
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(name);
        // Left inactive so the template itself never plays; copies are made with Instantiate.
        go.SetActive(false);
        return go;
    }

    /// <summary>An effect prefab that fades and removes itself.</summary>
    static GameObject effect(string name)
    {
        GameObject go = prefab(name);
        go.AddComponent<AddPoint>();
        return go;
    }

    /// <summary>The piece prefab of either scene: both piece scripts name their fields alike.</summary>
    static GameObject piece<TOhajiki, TDestroy>() where TOhajiki : MonoBehaviour where TDestroy : MonoBehaviour
    {
        // Every piece is named Ohajiki. ScreenText leaves piece sprites out of its list and draws
        // them on the board instead.
        GameObject go = prefab("Ohajiki");
        go.AddComponent<AudioSource>();
        // The collider is one 0.96 cell square.
        go.AddComponent<BoxCollider2D>().size = new Vector2(0.96f, 0.96f);
        TOhajiki ohajiki = go.AddComponent<TOhajiki>();
        TDestroy destroy = go.AddComponent<TDestroy>();
        foreach (string c in colors)
        {
            // Each colour gets a flick line and a "can" line, tagged FlickLine and FlickLine_Can.
            wire(ohajiki, "FlickLine_" + c + "Obj", prefab("FlickLine_" + c, "FlickLine"));
            wire(ohajiki, "FlickLineCan_" + c + "Obj", prefab("FlickLineCan_" + c, "FlickLine_Can"));
            wire(ohajiki, "sp" + c, new Sprite("ohajiki_" + c));
            wire(destroy, "Break_" + c + "Obj", effect("Break_" + c));
        }
        // spNon and Break_NonObj cover the colour Non, which comes after the six colours.
        wire(ohajiki, "spNon", new Sprite("ohajiki_Non"));
        wire(destroy, "Break_NonObj", effect("Break_Non"));
        GameObject finger = prefab("FingerFlick");
        finger.AddComponent<FingerFlick>().spFlick = new Sprite("finger_flick");
        wire(ohajiki, "FingerFlickObj", finger);
        // Sets Flick0Clip, Flick1Clip and Flick2Clip.
        for (int i = 0; i <= 2; i++) wire(ohajiki, "Flick" + i + "Clip", new AudioClip("flick" + i));
        // 1 マスを 0.16 秒で
        wire(ohajiki, "MoveSpeed", 6f);
        return go;
    }

    static void wire(object target, string field, object value)
    {
        // GetField finds only a public instance field with exactly this name; any other name
        // returns null, and SetValue then throws. The value must fit the field's type, as the
        // boxed 6f does for a float field.
        target.GetType().GetField(field).SetValue(target, value);
    }
}
