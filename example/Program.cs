// The example host: does the engine's part. It builds the scenes (Scenes.cs), runs frames, takes
// typed taps and flicks and prints the screen as text.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Drives the game without an engine loop: every frame, tap and flick goes through Host, and the
/// screen state is printed as plain text after each step.
/// </summary>
public static class Program
{
    /// <summary>The fixed step of a frame, in seconds.</summary>
    public const float Step = 0.02f;

    public static void Main()
    {
        // The prefs file goes under the per-user local application data folder, and
        // SpecialFolderOption.Create makes that folder if it is missing. The path is set before
        // any scene is built, so the Title scene already has it.
        Host.PrefsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData,
            Environment.SpecialFolderOption.Create),
            "flick-puzzle", "prefs.txt");
        Scenes.Register();
        Application.LoadLevel("Title");
        // One frame runs before the first print, so the loaded scene's scripts have had a frame to
        // set up their texts and objects.
        Host.RunFrame(Step);
        Console.Write(ScreenText());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Blank lines are skipped silently: no echo, no frame.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            // An unreadable command prints the usage hint and runs no frame, so the screen is not
            // printed again.
            if (!Run(line))
            {
                Console.WriteLine("cannot read: " + line + " (tap X Y, flick X1 Y1 X2 Y2, wait S, load SCENE)");
                continue;
            }
            // Every accepted command costs one more frame before printing. So "wait 1" runs 50
            // frames in Wait plus this one.
            Host.RunFrame(Step);
            Console.Write(ScreenText());
        }
    }

    /// <summary>Carries out one typed command; false when it can't be read.</summary>
    public static bool Run(string line)
    {
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps
        // that runs of spaces leave.
        string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        float[] n = new float[w.Length];
        // Arguments are parsed from index 1; n[0] stays 0. For "load" nothing is parsed, so a
        // scene name is never read as a number. InvariantCulture makes "0.5" read the same on
        // every locale.
        for (int i = 1; i < w.Length; i++)
        {
            if (w[0] != "load" && !float.TryParse(w[i], NumberStyles.Float, CultureInfo.InvariantCulture, out n[i])) return false;
        }
        switch (w[0])
        {
            // The when-guards check the word count, so "tap 1 2 3" matches no case and returns
            // false.
            case "tap" when w.Length == 3:
                Tap(n[1], n[2]);
                return true;
            case "flick" when w.Length == 5:
                Flick(n[1], n[2], n[3], n[4]);
                return true;
            case "wait" when w.Length == 2:
                Wait(n[1]);
                return true;
            // Only names registered in Host.Scenes load; "load Foo" returns false and prints the
            // usage.
            case "load" when w.Length == 2 && Host.Scenes.ContainsKey(w[1]):
                Application.LoadLevel(w[1]);
                return true;
        }
        return false;
    }

    public static void Tap(float x, float y)
    {
        // A tap is a press and release at the same point, with no drag between.
        Host.SendMouse(EventType.MouseDown, new Vector3(x, y));
        Host.SendMouse(EventType.MouseUp, new Vector3(x, y));
    }

    public static void Flick(float x1, float y1, float x2, float y2)
    {
        // A flick is a single drag straight to the end point, then release there.
        Host.SendMouse(EventType.MouseDown, new Vector3(x1, y1));
        Host.SendMouse(EventType.MouseDrag, new Vector3(x2, y2));
        Host.SendMouse(EventType.MouseUp, new Vector3(x2, y2));
    }

    public static void Wait(float seconds)
    {
        // The frame count is Math.Round(seconds / Step), which rounds halves to even. "wait 1"
        // gives 50 frames, and "wait 0.01" gives Round(0.5) = 0 frames.
        for (int i = 0; i < Math.Round(seconds / Step); i++) Host.RunFrame(Step);
    }

    /// <summary>The scene's name, each visible text, and the board, row 4 on top, a letter a piece.</summary>
    public static string ScreenText()
    {
        StringBuilder sb = new StringBuilder("[" + Application.loadedLevelName + "]\n");
        foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
        {
            // Texts set to "" are left out, so labels blanked by their scripts vanish from the
            // printout.
            if (text.text != "") sb.Append("  " + text.gameObject.name + ": " + text.text + "\n");
        }
        // the other sprites shown (guides, fingers, lamps, effects), by name
        string[] sprites = Object.FindObjectsOfType<SpriteRenderer>()
            .Where(s => s.GetComponent<Ohajiki>() == null && s.GetComponent<ChallengeOhajiki>() == null)
            .GroupBy(s => s.gameObject.name.Replace("(Clone)", ""))
            .Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key).ToArray();
        if (sprites.Length > 0) sb.Append("  sprites: " + string.Join(", ", sprites) + "\n");
        // The board is drawn only when a StageManager or Q_Creator exists, that is in the Game and
        // Challenge scenes; Title stops here.
        if (Object.FindObjectsOfType<StageManager>().Length + Object.FindObjectsOfType<Q_Creator>().Length == 0)
        {
            return sb.ToString();
        }
        // The array is indexed [y, x]; the default char 0 marks an empty cell and prints as ".".
        char[,] board = new char[5, 5];
        foreach (Ohajiki o in Object.FindObjectsOfType<Ohajiki>()) mark(board, o.transform.position, o.GetColor().ToString());
        foreach (ChallengeOhajiki o in Object.FindObjectsOfType<ChallengeOhajiki>()) mark(board, o.transform.position, o.GetColor().ToString());
        // Row 4 is printed first, so higher world y appears higher on the screen.
        for (int y = 4; y >= 0; y--)
        {
            sb.Append("  ");
            for (int x = 0; x < 5; x++) sb.Append(board[y, x] == 0 ? ". " : board[y, x] + " ");
            sb.Append("\n");
        }
        return sb.ToString();
    }

    static void mark(char[,] board, Vector3 position, string color)
    {
        // World position to cell: divide by the 0.96 cell size, round, then add 2 because the
        // centre cell sits at the origin. For example x = -1.92 gives -2 + 2 = 0. A piece sliding
        // off at x = 2.9 gives 3 + 2 = 5 and is not drawn. Two pieces in one cell keep the later
        // letter.
        int x = (int)Math.Round(position.x / 0.96f) + 2;
        int y = (int)Math.Round(position.y / 0.96f) + 2;
        if (x >= 0 && x < 5 && y >= 0 && y < 5) board[y, x] = color[0];
    }
}
