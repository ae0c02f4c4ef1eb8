/*
 * xUnit tests that drive the challenge mode through the helpers inherited from ChallengePlay and
 * through Host, then check scene text, clip names that were played, lamp sprites, piece cells and
 * TimeRamp lives. Each test starts with Load or ToChallenge. It then moves simulated time with
 * Frame, Wait or Until, or sends mouse events with Host.SendMouse. Several tests skip the input
 * path and call TimeRamp.Penalty, addTime or addClearTime, or call ReduceLeftOhajiki on Q, to
 * reach a state quickly. The three small helpers at the top read back lamp sprite names, print the
 * laid cells as text, and take one lamp away.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ChallengeTests : ChallengePlay
{
    /// <summary>
    /// Each read calls One again, so the value follows the TimeRamp of the scene loaded at the
    /// time.
    /// </summary>
    static TimeRamp Ramp
    {
        get { return One<TimeRamp>(); }
    }

    /// <summary>
    /// Gives the distinct sprite names on objects whose name starts with LightColor. While every
    /// lit lamp shares one colour, the array has a single entry, such as { "LightColorBlue" }.
    /// </summary>
    static string[] lampSprites()
    {
        return Object.FindObjectsOfType<SpriteRenderer>().Where(s => s.gameObject.name.StartsWith("LightColor"))
            .Select(s => s.sprite.name).Distinct().ToArray();
    }

    /// <summary>
    /// Writes each cell as c[0],c[1], separated by spaces; for example, pieces at (1,0) and (3,0)
    /// give "1,0 3,0".
    /// </summary>
    static string cellText()
    {
        return string.Join(" ", Cells().Select(c => c[0] + "," + c[1]));
    }

    /// <summary>
    /// One penalty lowers the shown time by 5 or 6, and five lamps show 50. So two penalties and a
    /// frame take one lamp: GetLife goes from 5 to 3 over two calls in
    /// TheTimeShownFollowsPenaltiesAndAddedLamps.
    /// </summary>
    static void burnLamp()
    {
        Ramp.Penalty();
        Ramp.Penalty();
        Frame();
    }

    [Fact]
    public void ReadyCountsDownWhileTheLampsLightThenPlayStarts()
    {
        Load();
        // A tap at (0, 3) leaves the manager in Reserve; only the tap at (0, 0) starts the ready
        // count.
        Tap(0, 3);
        Assert.Equal(ChallengeManager.Stats.Reserve, Manager.GetStats());
        Tap(0, 0);
        Assert.True(Played("ready"));
        Assert.True(Played("count_ready"));
        Assert.Equal("3", Text("ReadyName"));
        Assert.Equal(ChallengeManager.Stats.Ready, Manager.GetStats());
        // Each count step must arrive within 1.5 simulated seconds. Partway through, between 1 and
        // 4 lamps are lit, and all 5 are lit by GO.
        Assert.True(Until(() => Text("ReadyName") == "2", 1.5f));
        Assert.InRange(Ramp.GetLife(), 1, 4);
        Assert.True(Until(() => Text("ReadyName") == "1", 1.5f));
        Assert.True(Until(() => Text("ReadyName") == "GO !!", 1.5f));
        Assert.True(Played("start_challenge"));
        Assert.Equal(5, Ramp.GetLife());
        Assert.Equal("50", Text("TimeValue"));
        Assert.Equal(ChallengeManager.Stats.Playing, Manager.GetStats());
        Frame();
        // Play starts with a level 1 puzzle, which holds two pieces, one more than the level.
        Assert.Equal(2, Cells().Count);
    }

    [Fact]
    public void PuzzlesHoldLevelPlusOnePiecesInCyclingColoursAndAFlickSolvesThem()
    {
        ToChallenge();
        Assert.Equal(2, Cells().Count);
        Assert.Equal(new[] { ChallengeOhajiki.Color.Blue, ChallengeOhajiki.Color.Green },
            Cells().Select(c => Q.GetOhajikiObj(c[1], c[0]).GetComponent<ChallengeOhajiki>().GetColor()));
        int q = Q.Get_Q_Number();
        SolvePair();
        Assert.Equal(q + 1, Q.Get_Q_Number());
        Assert.Equal(2, Cells().Count);
    }

    [Fact]
    public void AClearAddsTimeAndScoreAndTwoClearsRaiseTheLevel()
    {
        ToChallenge();
        // Waits up to 11 seconds for one lamp to burn, so that the clear below can visibly refill
        // it from 4 to 5 and score 5 points.
        Assert.True(Until(() => Ramp.GetLife() == 4, 11));
        SolvePair();
        Assert.Equal(5, Ramp.GetLife());
        Assert.Equal("5", Text("ScoreValue"));
        Assert.Equal("+5", Text("AddPoint_5(Clone)"));
        Assert.True(Played("clear"));
        Assert.Equal("1", Text("LevelValue"));

        // The second clear raises the level to 2 only after a frame, and the next puzzle then
        // holds 3 pieces.
        SolvePair();
        Frame();
        Assert.Equal("2", Text("LevelValue"));
        Assert.Equal(3, Cells().Count);
    }

    [Fact]
    public void AStuckPuzzlePlaysTheFailClipCutsTheTimeAndBringsANewOne()
    {
        ToChallenge();
        Lay(1, 3, 4, 3, 2, 1);
        int q = Q.Get_Q_Number();
        int shown = int.Parse(Text("TimeValue"));
        // The fail clip is not played on the frame of the flick, only when the puzzle is replaced;
        // the time then shown is 5 to 7 lower.
        Flick(1, 3, 'R');
        Frame();
        Assert.False(Played("fail"));
        Assert.True(Until(() => Q.Get_Q_Number() != q));
        Assert.True(Played("fail"));
        Assert.InRange(shown - int.Parse(Text("TimeValue")), 5, 7);
        Assert.Equal(2, Cells().Count);
    }

    [Fact]
    public void LampsBurnOutOneByOneAndTheLastEndsTheGame()
    {
        ToChallenge();
        SolvePair();
        AudioSource warning = Ramp.GetComponent<AudioSource>();
        SpriteRenderer guide = One<FieldGuideLine>().GetComponent<SpriteRenderer>();
        Assert.Equal(new[] { "LightColorBlue" }, lampSprites());
        Assert.Equal("guide_Blue", guide.sprite.name);

        // After the clear, life is back at 5, so one lamp burns within 11 seconds. The time then
        // reads 40, the lamps and the guide turn green, and the warning is still silent.
        Assert.True(Until(() => Ramp.GetLife() == 4, 11));
        Assert.True(Played("reduce_life"));
        Assert.True(Shown("DestroyRamp(Clone)"));
        Frame();
        Assert.Equal("40", Text("TimeValue"));
        Assert.Equal(new[] { "LightColorGreen" }, lampSprites());
        Assert.Equal("guide_Green", guide.sprite.name);
        Assert.False(warning.isPlaying);
        // Warning volume by lives left, indexed by 3 - life: 0.25 at 3, 0.65 at 2 and 1 at 1.
        float[] volumes = { 0.25f, 0.65f, 1f };
        for (int life = 3; life >= 1; life--)
        {
            Assert.True(Until(() => Ramp.GetLife() == life, 11));
            Frame();
            Assert.True(warning.isPlaying);
            Assert.Equal(volumes[3 - life], warning.volume);
        }
        Assert.Equal(new[] { "LightColorRed" }, lampSprites());
        Assert.Equal("guide_Red", guide.sprite.name);
        Assert.False(Shown("HighScore"));

        // The last lamp goes within 11 more seconds; the high score of 5 is the single clear made
        // above.
        Assert.True(Until(() => Manager.GetStats() == ChallengeManager.Stats.GameOver, 11));
        Assert.True(Played("end_challenge"));
        Assert.Equal(0, Ramp.GetLife());
        Assert.True(Shown("HighScore"));
        Assert.Equal(5, One<Manager>().GetHighScore());
        // 1.5 seconds into game over, the guide is mid-fade with alpha between 0.1 and 0.9; after
        // 2 more seconds it is hidden.
        Wait(1.5f);
        Assert.InRange(guide.color.a, 0.1f, 0.9f);
        Wait(2);
        Assert.False(Shown("FieldGuideLine"));
    }

    [Fact]
    public void StoredPuzzlesOfALevelHoldLevelPlusOnePieces()
    {
        Load();
        ChallengeStage stage = One<ChallengeStage>();
        for (int level = 1; level <= 9; level++)
        {
            for (int num = 0; num < 4; num++)
            {
                // Every stored puzzle, for levels 1 to 9 and indices 0 to 3, has level + 1 true
                // cells; for example, level 9 has 10.
                Assert.Equal(level + 1, stage.getStageInfo(level, num).Cast<bool>().Count(c => c));
            }
        }
        // getStageInfo with only a level must equal both stored puzzles 0 and 2 of level 2.
        Assert.Equal(stage.getStageInfo(2), stage.getStageInfo(2, 0));
        Assert.Equal(stage.getStageInfo(2), stage.getStageInfo(2, 2));
    }

    [Fact]
    public void ASlideStopsBeforeThePieceWhichCarriesOnOrKnocksOffTheOneTwoOrOneCellsOn()
    {
        ToChallenge();
        Lay(0, 0, 2, 0, 4, 0);
        Host.SendMouse(EventType.MouseDown, new Vector3(W(0), W(0)));
        Assert.Equal(new[] { "-0.96,-1.92" }, Tagged("FlickLine_Can"));
        // Dragging to x = -1.44 (three times 0.48) draws no FlickLine, while x = -1.43 draws one.
        float half = 4.8f / 10;
        Host.SendMouse(EventType.MouseDrag, new Vector3(-half * 3, W(0)));
        Assert.Empty(Tagged("FlickLine"));
        Host.SendMouse(EventType.MouseDrag, new Vector3(-half * 3 + 0.01f, W(0)));
        Assert.Single(Tagged("FlickLine"));
        Host.SendMouse(EventType.MouseDrag, new Vector3(W(0), W(0)));
        Host.SendMouse(EventType.MouseUp, new Vector3(W(0), W(0)));
        // Pieces at 0,0, 2,0 and 4,0: the slider stops at 1,0, the piece at 2,0 carries on to 3,0,
        // and the one at 4,0 leaves, giving "1,0 3,0".
        Flick(0, 0, 'R');
        Assert.True(Until(() => Cells().Count == 2));
        Assert.Equal("1,0 3,0", cellText());
        Wait(1);

        // With 2,0, 3,0 and 4,0 in a row, the slider stops at 1,0, only the piece at 4,0 leaves,
        // and three remain.
        Lay(0, 0, 2, 0, 3, 0, 4, 0);
        Flick(0, 0, 'R');
        Assert.True(Until(() => Cells().Count == 3));
        Assert.Equal("1,0 2,0 3,0", cellText());
        Wait(1);

        // With 2,0 and 3,0, the slider stops at 1,0, 2,0 stays and 3,0 leaves.
        Lay(0, 0, 2, 0, 3, 0);
        Flick(0, 0, 'R');
        Assert.True(Until(() => Cells().Count == 2));
        Assert.Equal("1,0 2,0", cellText());
        Wait(1);

        // a piece landing on the way of one flying off stays
        Lay(4, 2, 2, 2, 1, 4, 1, 1);
        Flick(4, 2, 'L');
        Flick(1, 4, 'D');
        Wait(1);
        Assert.Equal("1,2 3,2", cellText());
    }

    [Fact]
    public void ClearRewardsGrowWithThePiecesRemoved()
    {
        ToChallenge();
        // cells holds x,y pairs taken two at a time. lamps[n - 1] is the number of lamps expected
        // back for clearing n pieces.
        int[] cells = { 0, 0, 2, 0, 0, 2, 2, 2, 4, 2, 0, 4, 2, 4, 4, 4, 4, 0 };
        int[] lamps = { 0, 1, 1, 2, 2, 3, 3, 4, 4 };
        int score = 0;
        for (int pieces = 2; pieces <= 9; pieces++)
        {
            while (Ramp.GetLife() > 1) burnLamp();
            Lay(cells.Take(pieces * 2).ToArray());
            // Called pieces - 1 times (8 times for 9 pieces); that must count as one clear, with
            // its reward.
            for (int i = 1; i < pieces; i++) Q.ReduceLeftOhajiki(Q.Get_Q_Number());
            score += 5 * (pieces - 1);
            Assert.Equal(1 + lamps[pieces - 1], Ramp.GetLife());
            Assert.Equal(score.ToString(), Text("ScoreValue"));
            Assert.Equal("+" + 5 * (pieces - 1), Text("AddPoint_" + 5 * (pieces - 1) + "(Clone)"));
        }
    }

    [Fact]
    public void TheLevelRisesAtTheRunningClearTotalsUpToNine()
    {
        ToChallenge();
        // The level is 1 plus the number of totals reached. At 7 clears that is 4; from 37 clears
        // it is 9 and LevelMaxName is shown.
        int[] totals = { 2, 4, 7, 11, 16, 22, 29, 37 };
        for (int clears = 1; clears <= 40; clears++)
        {
            Lay(0, 0, 2, 0);
            Q.ReduceLeftOhajiki(Q.Get_Q_Number());
            Assert.Equal(1 + totals.Count(t => t <= clears), Manager.GetLevel());
            Assert.Equal(clears >= 37, Shown("LevelMaxName"));
        }
        Frame();
        Assert.False(Shown("LevelValue"));
    }

    [Fact]
    public void APuzzleFailsOnlyWithMoreThanOnePieceAllStillAndNoneAbleToMove()
    {
        ToChallenge();
        int q = Q.Get_Q_Number();
        // One piece, or two that share a row, keep the puzzle. Pieces at (0,0) and (1,1) share no
        // row or column, so the puzzle fails on the next frame.
        Lay(0, 0);
        Wait(0.2f);
        Lay(0, 0, 2, 0);
        Wait(0.2f);
        Assert.Equal(q, Q.Get_Q_Number());
        Assert.False(Played("fail"));

        Lay(0, 0, 1, 1);
        Frame();
        Assert.True(Played("fail"));
        Assert.Equal(q + 1, Q.Get_Q_Number());
    }

    [Fact]
    public void PieceColoursCycleAndANewPuzzleShowsTheOldColoursChanging()
    {
        ToChallenge();
        // Seven pieces take Blue, Green, Yellow, Orange, Red and Purple, then Blue again.
        Lay(0, 0, 2, 0, 4, 0, 0, 2, 2, 2, 4, 2, 0, 4);
        Assert.Equal("BGYORPB", string.Concat(Cells().Select(c =>
            Q.GetOhajikiObj(c[1], c[0]).GetComponent<ChallengeOhajiki>().GetColor().ToString()[0])));
        Wait(1.1f);
        // Laying again after 1.1 seconds spawns one Change_ object per old piece, in the same
        // colour order.
        Lay(0, 0, 2, 0, 4, 0, 0, 2, 2, 2, 4, 2, 0, 4);
        string[] changes = Object.FindObjectsOfType<Transform>().Select(t => t.gameObject.name)
            .Where(n => n.StartsWith("Change_")).ToArray();
        Assert.Equal(new[] { "Blue", "Green", "Yellow", "Orange", "Red", "Purple", "Blue" }.Select(c => "Change_" + c + "(Clone)"), changes);
    }

    [Fact]
    public void TheTimeShownFollowsPenaltiesAndAddedLamps()
    {
        ToChallenge();
        int shown = int.Parse(Text("TimeValue"));
        // One penalty lowers the shown time by 5 or 6, and addTime then brings back five lamps and
        // 50.
        Ramp.Penalty();
        Frame();
        Assert.InRange(shown - int.Parse(Text("TimeValue")), 5, 6);
        Ramp.addTime();
        Frame();
        Assert.Equal(5, Ramp.GetLife());
        Assert.Equal("50", Text("TimeValue"));

        burnLamp();
        burnLamp();
        Assert.Equal(3, Ramp.GetLife());
        Ramp.addTime();
        Frame();
        Assert.Equal(4, Ramp.GetLife());
        // At 4 lives every lamp is green and exactly 4 LightColor renderers remain, one per life.
        Assert.Equal(new[] { "LightColorGreen" }, lampSprites());
        Assert.Equal(4, Object.FindObjectsOfType<SpriteRenderer>().Count(s => s.gameObject.name.StartsWith("LightColor")));
        burnLamp();
        burnLamp();
        // Two more burns leave 2 lamps, yet addClearTime brings life to 5 and the time to 50,
        // where addTime from 3 lamps gave only 4.
        Ramp.addClearTime();
        Frame();
        Assert.Equal(5, Ramp.GetLife());
        Assert.Equal("50", Text("TimeValue"));
    }

    [Fact]
    public void ThePointsPopupMovesRightAsTheScoreGainsDigits()
    {
        Load();
        ScoreValue score = One<ScoreValue>();
        // The running totals are 0, 10, 11, 100, 200, 1000 and 10000, each paired with the x
        // expected in xs; at 10000 the x drops back to 1.60.
        int[] adds = { 0, 10, 1, 89, 100, 800, 9000 };
        float[] xs = { 1.50f, 1.65f, 1.85f, 2.0f, 2.20f, 2.59f, 1.60f };
        for (int i = 0; i < adds.Length; i++)
        {
            score.AddScore(adds[i]);
            Assert.Equal(xs[i], score.GetEffectPosition().x);
        }
    }
}
