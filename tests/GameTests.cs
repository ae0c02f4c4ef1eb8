/*
 * Checks stage mode as a player meets it: stage labels, flick input with its guide lines and
 * sounds, how slides stop and knock pieces off, the clear and retry screens, the tutorial finger,
 * stage-file reading and difficulty colours. Each test enters from the Title through the GamePlay
 * helpers, plays moves with Flicks or whole solutions with ClearStage, and reads the scene back
 * through Board, Text, Shown and Tagged. Board strings list row 4 first, with '.' for an empty
 * cell and a letter for a piece. Records stay in one file per test, so a later Start keeps earlier
 * clears.
 */
using UnityEngine;
using Xunit;

public class GameTests : GamePlay
{
    /// <summary>
    /// Keeps red, green and blue only, so colour checks ignore alpha, which the difficulty loop
    /// checks on its own.
    /// </summary>
    static float[] rgb(Color c)
    {
        return new[] { c.r, c.g, c.b };
    }

    [Fact]
    public void StageOneIsLaidOutWithItsNumberDescriptionAndDifficulty()
    {
        ToGame();
        // Rows print from row 4 down, so stage 1 holds G at cell (2,3) and B at (2,1), the piece
        // the solution "21U" flicks up.
        Assert.Equal("...../..G../...../..B../.....", Board());
        Assert.Equal("1", Text("StageNum"));
        Assert.Equal("(1-1)", Text("StageDitail"));
        Assert.Equal("VeryEasy", Text("StageDifficulty"));
        Assert.Equal(new[] { 0f, 0.5f, 1f }, rgb(One<StageDifficulty>().GetComponent<TextMesh>().color));
        Assert.False(Shown("Star"));

        // Start reopens the title on the same record file, so the clear survives; the game still
        // opens on stage 1, now starred and with a black number.
        ClearStage(1);
        Start();
        ToGame();
        Assert.Equal("1", Text("StageNum"));
        Assert.True(Shown("Star"));
        Assert.Equal(new[] { 0f, 0f, 0f }, rgb(One<StageNum>().GetComponent<TextMesh>().color));
    }

    [Fact]
    public void AFlickSlidesThePieceAndTheNextFliesOff()
    {
        ToGame();
        // W(2), W(1) is (0, -0.96), the B piece; its one guide sits at (0,0), the empty cell
        // between it and G.
        Host.SendMouse(EventType.MouseDown, new Vector3(W(2), W(1)));
        Assert.Equal(new[] { "0,0" }, Tagged("FlickLine_Can"));
        Host.SendMouse(EventType.MouseDrag, new Vector3(W(2), W(2)));
        Assert.Equal(new[] { "0,0" }, Tagged("FlickLine"));
        Assert.True(Shown("FingerFlick(Clone)"));
        Host.SendMouse(EventType.MouseUp, new Vector3(W(2), W(2)));
        Assert.Empty(Tagged("FlickLine"));
        Assert.True(Played("flick0"));

        // B slides up to (2,2), stopping before G, and G breaks off; Watch gathers names over a
        // second because these effects come and go.
        var seen = Watch(1);
        Assert.Contains("FlickBefore(Clone)", seen);
        Assert.Contains("Break_Green(Clone)", seen);
        Assert.True(Played("flick1"));
        Assert.Equal("...../...../..B../...../.....", Board());
        Assert.False(Shown("FingerFlick(Clone)"));
    }

    [Fact]
    public void OnePieceLeftClearsTheStageAndATapLaysOutTheNext()
    {
        ToGame();
        // One piece left clears the stage; the clear label swings between frames, and stage 1 is
        // recorded at index 0.
        Flicks("21U");
        Assert.True(Shown("ClearName"));
        Assert.False(Shown("LeftHit"));
        Vector3 swing = One<ClearName>().transform.rotation.eulerAngles;
        Frame();
        Assert.NotEqual(swing, One<ClearName>().transform.rotation.eulerAngles);
        Assert.True(One<Manager>().GetStageCrear(0));

        // A tap below the board, at y -3.5, moves on to stage 2.
        Tap(0, -3.5f);
        Assert.Equal("2", Text("StageNum"));
        Assert.Equal("(2-1)", Text("StageDitail"));
        Assert.Equal("...../...../B.G.Y/...../.....", Board());
        Assert.False(Shown("ClearName"));
        Assert.True(Shown("LeftHit"));
    }

    [Fact]
    public void StuckPiecesShowTryAgainAndATapLaysTheStageOutAgain()
    {
        ToGame();
        ClearStage(1);
        ClearStage(2);
        string board = Board();
        // On stage 3 the piece at (1,3) slides right to (3,3) and the piece at (4,3) is knocked
        // off; G and B then share no row or column.
        Flicks("13R");
        Assert.Equal("...../...G./...../..B../.....", Board());
        Assert.True(Shown("TryAgainName"));
        Assert.False(Shown("LeftHit"));

        // The retry tap keeps the same stage: its detail stays (2-2) and the layout matches the
        // one saved before the flick.
        Tap(0, -3.5f);
        Assert.Equal("(2-2)", Text("StageDitail"));
        Assert.Equal(board, Board());
        Assert.False(Shown("TryAgainName"));
    }

    [Fact]
    public void TheTutorialFingerShowsAFlickOnStageOne()
    {
        ToGame();
        Assert.True(Shown("Finger_Tutrial"));
        // With no input, the finger's demonstration brings up both kinds of guide within a second.
        Assert.True(Until(() => Tagged("FlickLine").Length == 1, 1));
        Assert.True(Until(() => Tagged("FlickLine_Can").Length == 1, 1));

        // Pressing hides the finger; releasing on the same cell, with no flick made, shows it
        // again.
        Host.SendMouse(EventType.MouseDown, new Vector3(W(2), W(1)));
        Assert.False(Shown("Finger_Tutrial"));
        Host.SendMouse(EventType.MouseUp, new Vector3(W(2), W(1)));
        Assert.True(Shown("Finger_Tutrial"));

        Start();
        Tap(0, 0);
        Flicks("21U");
        Assert.False(Shown("Finger_Tutrial"));
    }

    [Fact]
    public void StageBoardsAreReadWithRowsFlipped()
    {
        ToGame();
        // The array is indexed [row, column]: these true cells are (1,3), (4,3) and (2,1), the
        // pieces that stage 3's solution and the flick above act on.
        bool[,] board = One<Stage>().getStageInfo(3);
        Assert.True(board[3, 1] && board[3, 4] && board[1, 2]);
        Assert.False(board[1, 1] || board[1, 4] || board[3, 2]);
    }

    [Fact]
    public void ASlideStopsBeforeThePieceWhichCarriesOnOrKnocksOffTheOneTwoOrOneCellsOn()
    {
        ToGame();
        ClearStage(1);
        // On stage 2, B stops at (1,2) beside G, G moves on to (3,2) and Y at (4,2) is knocked
        // off.
        Flicks("02R");
        Assert.Equal("...../...../.B.G./...../.....", Board());
        Flicks("12R");
        Tap(0, -3.5f);
        ClearStage(3);

        Flicks("01R");
        Assert.Equal("...../..O../...../.BG../.....", Board());
        Flicks("21U");
        Assert.True(Shown("TryAgainName"));
        Tap(0, -3.5f);
        ClearStage(4);
        ClearStage(5);

        Flicks("24D");
        Assert.Equal("...../..O../..Y../..G../.....", Board());
        Assert.True(Shown("TryAgainName"));
    }

    [Fact]
    public void GuidesPointTowardTheCentreAndCellBordersDecideTheDrag()
    {
        ToGame();
        ClearStage(1);
        Host.SendMouse(EventType.MouseDown, new Vector3(W(2), W(2)));
        Assert.Equal(new[] { "-0.96,0", "0.96,0" }, Tagged("FlickLine_Can"));
        // Cells are 0.96 apart, so borders lie 0.48 from each centre.
        float half = 4.8f / 10;
        // At 0.47 the pointer is still inside the pressed cell (2,2), so no guide lights.
        Host.SendMouse(EventType.MouseDrag, new Vector3(half - 0.01f, 0));
        Assert.Empty(Tagged("FlickLine"));
        // A point exactly on a border counts in the cell farther from the centre: 0.48 falls in
        // cell 3, -0.48 in cell 1, but -1.44 below stays in cell 0.
        Host.SendMouse(EventType.MouseDrag, new Vector3(half, 0));
        Assert.Equal(new[] { "0.96,0" }, Tagged("FlickLine"));
        Host.SendMouse(EventType.MouseDrag, new Vector3(-half, 0));
        Assert.Equal(new[] { "-0.96,0" }, Tagged("FlickLine"));
        Host.SendMouse(EventType.MouseUp, new Vector3(0, 3));
        Frame();

        Host.SendMouse(EventType.MouseDown, new Vector3(W(0), W(2)));
        Assert.Equal(new[] { "-0.96,0" }, Tagged("FlickLine_Can"));
        // From B at -1.92 the pointer must pass -1.44 before the guide toward G lights.
        Host.SendMouse(EventType.MouseDrag, new Vector3(-half * 3, 0));
        Assert.Empty(Tagged("FlickLine"));
        Host.SendMouse(EventType.MouseDrag, new Vector3(-half * 3 + 0.01f, 0));
        Assert.Single(Tagged("FlickLine"));
    }

    [Fact]
    public void DifficultiesShowInTheirColours()
    {
        ToGame();
        StageDifficulty difficulty = One<StageDifficulty>();
        TextMesh text = difficulty.GetComponent<TextMesh>();
        // One RGB triple per difficulty, in the enum's order from VeryEasy.
        float[][] colours = { new[] { 0f, 0.5f, 1f }, new[] { 0f, 1f, 1f }, new[] { 0f, 1f, 0f }, new[] { 1f, 1f, 0f },
            new[] { 1f, 0.5f, 0f }, new[] { 1f, 0f, 0f }, new[] { 1f, 0f, 1f } };
        for (int i = 0; i < colours.Length; i++)
        {
            difficulty.SetTextColor((Stage.Difficulty)i);
            Assert.Equal(((Stage.Difficulty)i).ToString(), text.text);
            Assert.Equal(colours[i], rgb(text.color));
            Assert.Equal(1f, text.color.a);
        }
    }
}
