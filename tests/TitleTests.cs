/*
 * Checks the title screen and what carries between runs: its labels and records, the fading start
 * prompt, the tap into Game, clears and high score kept across Start, background tracks per scene
 * and stage band, and camera letterboxing.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class TitleTests : GamePlay
{
    [Fact]
    public void TitleShowsTheRecordsAndATapOpensTheGame()
    {
        Assert.Equal("Tap to Start", Text("StartName"));
        Assert.Equal("0", Text("HighScoreValue"));
        Assert.Equal("Clear : 0%", Text("Complete"));
        Assert.False(Shown("CompleteEffect"));
        // The start prompt's alpha changes within half a second, so it fades rather than stays
        // fixed.
        float alpha = One<StartName>().GetComponent<TextMesh>().color.a;
        Wait(0.5f);
        Assert.NotEqual(alpha, One<StartName>().GetComponent<TextMesh>().color.a);

        Tap(1, 1);
        Assert.True(Played("tap_title"));
        Assert.Equal("Game", Application.loadedLevelName);
    }

    [Fact]
    public void ClearsAndTheHighScoreShowAtTheNextStart()
    {
        // Two cleared stages of 50 give 2 / 50 = 4%; the Challenge must reach GameOver, waited for
        // up to 60 seconds, before its 35 is kept as the high score.
        ToGame();
        ClearStage(1);
        ClearStage(2);
        Application.LoadLevel("Challenge");
        Frame();
        Tap(0, 0);
        Until(() => One<ChallengeManager>().GetStats() == ChallengeManager.Stats.Playing);
        One<ScoreValue>().AddScore(35);
        Assert.True(Until(() => One<ChallengeManager>().GetStats() == ChallengeManager.Stats.GameOver, 60));

        Start();
        Assert.Equal("Clear : 4%", Text("Complete"));
        Assert.Equal("35", Text("HighScoreValue"));
    }

    [Fact]
    public void EachSceneAndStageRestartsItsTrackAndTheCameraIsLetterboxed()
    {
        Assert.True(Played("bgm_title"));
        ToGame();
        Assert.True(Played("bgm_game0"));
        ClearStage(1);
        Wait(0.1f);
        // Clearing stage 1 starts bgm_game0 again, so it is printed twice; stage 4 is past the
        // first band end of 3 and takes bgm_game1.
        Assert.Equal(2, Regex.Matches(Output.ToString(), "sound: bgm_game0\n").Count);
        ClearStage(2);
        ClearStage(3);
        Wait(0.1f);
        Assert.True(Played("bgm_game1"));

        // Both viewports keep a 5:8 area: 0.5 × 800 by 640 is 400 by 640, and 400 by 0.8 × 800 is
        // 400 by 640, centred by the x or y offset.
        Screen.SetResolution(800, 640, false);
        Frame();
        Rect rect = Camera.main.rect;
        Assert.Equal(new[] { 0.25f, 0f, 0.5f, 1f }, new[] { rect.x, rect.y, rect.width, rect.height });
        Screen.SetResolution(400, 800, false);
        Frame();
        rect = Camera.main.rect;
        Assert.Equal(new[] { 0f, 0.1f, 1f, 0.8f }, new[] { rect.x, rect.y, rect.width, rect.height }.Select(v => (float)System.Math.Round(v, 5)));

        Application.LoadLevel("Challenge");
        Wait(0.1f);
        Assert.True(Played("bgm_challenge"));
    }

    [Fact]
    public void GameTrackFollowsTheStageBands()
    {
        BgmManager bgm = One<BgmManager>();
        int[] bandEnds = { 3, 6, 10, 15, 21, 28, 36, 45 };
        for (int stage = -1; stage <= 50; stage++)
        {
            bgm.PlayGame(stage);
            // The band is the count of ends below the stage: stage 3 gives 0, stage 4 gives 1, and
            // 46 to 50 give 8.
            int band = bandEnds.Count(end => end < stage);
            Assert.Equal("bgm_game" + band, bgm.GetComponent<AudioSource>().clip.name);
        }
    }

    [Fact]
    public void CompleteShowsTheShareOfStagesCleared()
    {
        // Indexes 0 to 24 mark 25 of 50 stages, 50%; marking all 50 shows Complete! with its
        // effect.
        for (int i = 0; i < 25; i++) One<Manager>().SetStageCrear(i);
        Start();
        Assert.Equal("Clear : 50%", Text("Complete"));
        Assert.False(Shown("CompleteEffect"));

        for (int i = 25; i < 50; i++) One<Manager>().SetStageCrear(i);
        Start();
        Assert.Equal("Complete!", Text("Complete"));
        Assert.True(Shown("CompleteEffect"));
    }
}
