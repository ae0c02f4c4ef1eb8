// Drives the game as a player would: the host's scenes, frames and mouse events through the stand-in.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    static readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "flick-test-" + Guid.NewGuid() + ".txt");

    protected Play()
    {
        Console.SetOut(Output);
        Scenes.Register();
        Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>Starts the game as the host does, on this test's record file.</summary>
    protected void Start()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>()) Object.Destroy(t.gameObject);
        Host.PrefsPath = prefs;
        Application.LoadLevel("Title");
        Frame();
    }

    protected static float W(int cell)
    {
        return (cell - 2) * 0.96f;
    }

    protected static void Frame()
    {
        Host.RunFrame(Program.Step);
    }

    protected static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    /// <summary>Runs frames until the condition holds, for at most the given seconds.</summary>
    protected static bool Until(Func<bool> done, float seconds = 5)
    {
        for (int i = 0; i < seconds / Program.Step; i++)
        {
            if (done()) return true;
            Frame();
        }
        return done();
    }

    /// <summary>The names of the objects seen over some seconds of frames.</summary>
    protected static HashSet<string> Watch(float seconds)
    {
        HashSet<string> seen = new HashSet<string>();
        Until(() =>
        {
            foreach (Transform t in Object.FindObjectsOfType<Transform>()) seen.Add(t.gameObject.name);
            return false;
        }, seconds);
        return seen;
    }

    protected static void Tap(float x, float y)
    {
        Program.Tap(x, y);
        Frame();
    }

    /// <summary>Flicks the piece at a cell one cell on in a direction: L, R, U or D.</summary>
    protected static void Flick(int x, int y, char direction)
    {
        int dx = direction == 'L' ? -1 : direction == 'R' ? 1 : 0;
        int dy = direction == 'D' ? -1 : direction == 'U' ? 1 : 0;
        Program.Flick(W(x), W(y), W(x + dx), W(y + dy));
        Frame();
    }

    protected static T One<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Single();
    }

    protected static bool Shown(string name)
    {
        return Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.name == name);
    }

    protected static string Text(string name)
    {
        return Object.FindObjectsOfType<TextMesh>().Single(t => t.gameObject.name == name).text;
    }

    /// <summary>The printed board, row 4 first, rows joined by '/'.</summary>
    protected static string Board()
    {
        string[] lines = Program.ScreenText().TrimEnd('\n').Split('\n');
        return string.Join("/", lines.Skip(lines.Length - 5).Select(l => l.Replace(" ", "")));
    }

    protected bool Played(string clip)
    {
        return Output.ToString().Contains("sound: " + clip + "\n");
    }

    protected static string[] Tagged(string tag)
    {
        return Object.FindObjectsOfType<Transform>().Where(t => t.gameObject.tag == tag)
            .Select(t => t.position.x + "," + t.position.y).ToArray();
    }
}

/// <summary>Stage mode, played from the Title as the host does.</summary>
public abstract class GamePlay : Play
{
    /// <summary>A way to clear each of the first stages: a piece's cell and its flick.</summary>
    static readonly string[] solutions = { "21U", "02R 12R", "43L 21U", "21L 11R 21U", "31U 33L 11U" };

    protected static void ToGame()
    {
        Tap(0, 0);
        Wait(0.1f);
    }

    protected static void Flicks(string flicks)
    {
        foreach (string f in flicks.Split(' '))
        {
            Flick(f[0] - '0', f[1] - '0', f[2]);
            Wait(1.5f);
        }
    }

    /// <summary>Clears the stage laid out now and taps on to the next.</summary>
    protected static void ClearStage(int stage)
    {
        Flicks(solutions[stage - 1]);
        Tap(0, -3.5f);
        Frame();
    }
}

/// <summary>The Challenge, opened as the host's `load Challenge` does.</summary>
public abstract class ChallengePlay : Play
{
    protected static Q_Creator Q
    {
        get { return One<Q_Creator>(); }
    }

    protected static ChallengeManager Manager
    {
        get { return One<ChallengeManager>(); }
    }

    protected static void Load()
    {
        Application.LoadLevel("Challenge");
        Frame();
    }

    /// <summary>Taps Ready and waits for the first puzzle.</summary>
    protected static void ToChallenge()
    {
        Load();
        Tap(0, 0);
        Until(() => Manager.GetStats() == ChallengeManager.Stats.Playing);
        Frame();
        Frame();
    }

    /// <summary>The cells of the puzzle's pieces, in board order, as x, y.</summary>
    protected static List<int[]> Cells()
    {
        List<int[]> cells = new List<int[]>();
        bool[,] info = Q.Get_QInfo();
        for (int y = 0; y < 5; y++)
        {
            for (int x = 0; x < 5; x++)
            {
                if (info[y, x]) cells.Add(new[] { x, y });
            }
        }
        return cells;
    }

    /// <summary>Lays out a puzzle of these cells (x, y pairs) through Q_Creator, as Create_Q and View_Q do.</summary>
    protected static void Lay(params int[] xy)
    {
        Frame();
        bool[,] info = new bool[5, 5];
        for (int i = 0; i < xy.Length; i += 2) info[xy[i + 1], xy[i]] = true;
        Q.Init();
        Q.Set_QInfo(info);
        Q.View_Q();
        Frame();
    }

    /// <summary>Solves a two-piece puzzle with the flick toward the other piece, and waits for the next.</summary>
    protected static void SolvePair()
    {
        List<int[]> cells = Cells();
        int[] a = cells[0], b = cells[1];
        int q = Q.Get_Q_Number();
        if (a[1] == b[1])
        {
            if (a[0] <= 2) Flick(a[0], a[1], 'R');
            else Flick(b[0], b[1], 'L');
        }
        else if (a[1] <= 2) Flick(a[0], a[1], 'U');
        else Flick(b[0], b[1], 'D');
        Xunit.Assert.True(Until(() => Q.Get_Q_Number() != q));
    }
}
