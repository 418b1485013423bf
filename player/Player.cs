/*
 * Drives the game without a screen, from text commands. The constructor resets the engine,
 * registers the scene builders with Scenes and loads the first scene. Each command then acts on a
 * button, a pointer handler, a key or a wait, after which frames run and ScreenPrinter renders the
 * screen as text. Find returns only visible objects, so a command can reach only what the printed
 * screen shows. RunFrame is the one place that advances the engine, and in real time it paces
 * frames from the shared stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game's scenes frame by frame and carries out the typed commands: click NAME [N],
/// press NAME, release NAME, key KEYCODE, wait SECONDS, quit. In real time a frame lasts as long
/// as it took; otherwise (for the tests) every frame lasts FRAME_TIME.
/// </summary>
public class Player
{
    /// <summary>
    /// Outside real time every frame lasts this long, so a wait of one second runs about 30 frames.
    /// </summary>
    public const float FRAME_TIME = 1.0f / 30.0f;

    /// <summary>
    /// Buttons whose handler takes a number, as a scene file's button passes one.
    /// </summary>
    public readonly Dictionary<Button, Action<int>> m_dictNumberHandlers = new Dictionary<Button, Action<int>>();
    private readonly bool m_bRealTime;
    /// <summary>
    /// Started at construction. RunFrame and Wait read elapsed seconds from it, and m_dLastFrame
    /// holds the reading from the previous RunFrame so the next call can measure its delta.
    /// </summary>
    private readonly Stopwatch m_stopwatch = Stopwatch.StartNew();
    private double m_dLastFrame;

    public Player(string sDataDir, bool bRealTime, string sFirstScene = "PreStartup")
    {
        m_bRealTime = bRealTime;
        // The reset comes before the scene registration and the first load, so both act on a
        // freshly reset engine.
        Engine.Reset();
        // Set before the first scene loads, so anything that scene reads from persistentDataPath
        // sees sDataDir.
        Application.persistentDataPath = sDataDir;
        Scenes.Register(this);
        SceneManager.LoadScene(sFirstScene);
        // One frame runs at once so the loaded scene can take effect before the first command.
        RunFrame();
    }

    /// <summary>
    /// Becomes true only through the quit command and never returns to false.
    /// </summary>
    public bool Stopped { get; private set; }

    public void RunFrame()
    {
        double dNow = m_stopwatch.Elapsed.TotalSeconds;
        // In real time a frame lasts the time since the previous RunFrame, capped at 0.25 s, so a
        // 2 s pause between commands still gives a single 0.25 s frame; otherwise each frame is
        // FRAME_TIME whatever the clock says.
        Engine.RunFrame(m_bRealTime ? (float)Math.Min(dNow - m_dLastFrame, 0.25) : FRAME_TIME);
        m_dLastFrame = dNow;
    }

    public void Wait(float fSeconds)
    {
        // Fixes the end of the wait on the stopwatch, so each sleep below is trimmed to the time
        // that remains.
        double dEnd = m_stopwatch.Elapsed.TotalSeconds + fSeconds;
        // Counts FRAME_TIME per pass rather than measured time, so both modes run the same number
        // of frames: a 0.5 s wait runs about 15. The loop ends early once the game asks to quit.
        for (float fWaited = 0; fWaited < fSeconds && !Engine.QuitRequested; fWaited += FRAME_TIME)
        {
            // Sleeps at most one frame's time and never past dEnd. Math.Max keeps the span
            // non-negative once the end has passed, so a late frame sleeps zero.
            if (m_bRealTime) Thread.Sleep(TimeSpan.FromSeconds(Math.Max(0, Math.Min(FRAME_TIME, dEnd - m_stopwatch.Elapsed.TotalSeconds))));
            RunFrame();
        }
    }

    public string Screen()
    {
        return ScreenPrinter.Print();
    }

    public string Execute(string sCommand)
    {
        // Empty entries are dropped, so extra spaces between words are ignored, and an all-space
        // command has no words and reaches the default case.
        string[] arrWords = sCommand.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        string sError = null;
        float fSeconds;
        KeyCode key;
        switch (arrWords.Length > 0 ? arrWords[0] : string.Empty)
        {
            case "click": sError = Click(arrWords); break;
            case "press": sError = Pointer(arrWords, true); break;
            case "release": sError = Pointer(arrWords, false); break;
            case "key":
                // KeyCode names match ignoring case, so "key return" and "key Return" give the
                // same key; on failure the error lists every KeyCode name.
                if (arrWords.Length > 1 && Enum.TryParse(arrWords[1], true, out key)) Input.PressKey(key);
                else sError = "unknown key; keys: " + string.Join(", ", Enum.GetNames(typeof(KeyCode)));
                break;
            case "wait":
                // Parsed with the invariant culture, so "0.5" means half a second whatever the
                // machine's locale.
                if (arrWords.Length > 1 && float.TryParse(arrWords[1], NumberStyles.Float, CultureInfo.InvariantCulture, out fSeconds)) Wait(fSeconds);
                else sError = "wait takes seconds";
                break;
            // quit returns at once with an empty string: no frame runs and no screen is printed.
            case "quit": Stopped = true; return string.Empty;
            default: sError = "commands: click NAME [N], press NAME, release NAME, key KEYCODE, wait SECONDS, quit"; break;
        }
        // An error returns before any frame runs, so a failed command leaves game time where it
        // was.
        if (sError != null) return sError + "\n";
        // wait has already run its frames. Every other successful command runs one frame so its
        // effect shows, and a second frame when the first left a scene load pending, so a click
        // that changes scene prints the new scene.
        if (arrWords[0] != "wait")
        {
            RunFrame();
            if (Engine.SceneLoadPending) RunFrame();
        }
        return Screen();
    }

    private string Click(string[] arrWords)
    {
        // Find returns only visible objects, so a hidden button counts as missing.
        GameObject go = arrWords.Length > 1 ? Find(arrWords[1]) : null;
        Button button = (go != null) ? go.GetComponent<Button>() : null;
        if (button == null) return "no visible button " + (arrWords.Length > 1 ? arrWords[1] : string.Empty);
        int iNumber;
        // For example, "click Picture2 3" calls Picture2's number handler with 3, while "click
        // Exit 3" just runs Exit's onClick and ignores the 3.
        if (arrWords.Length > 2 && int.TryParse(arrWords[2], out iNumber) && m_dictNumberHandlers.ContainsKey(button))
        {
            m_dictNumberHandlers[button](iNumber);
        }
        else
        {
            button.onClick.Invoke();
        }
        return null;
    }

    /// <summary>
    /// As in Unity, the event goes to the first object upwards from the one pressed that handles it.
    /// </summary>
    private string Pointer(string[] arrWords, bool bDown)
    {
        // Walks from the found object up through its parents; transform.parent is null at a root,
        // which ends the loop.
        for (GameObject go = arrWords.Length > 1 ? Find(arrWords[1]) : null; go != null; go = go.transform.parent?.gameObject)
        {
            IPointerDownHandler downHandler = go.GetComponent<IPointerDownHandler>();
            IPointerUpHandler upHandler = go.GetComponent<IPointerUpHandler>();
            // A down event needs an IPointerDownHandler and an up event an IPointerUpHandler; an
            // object with only the other kind is passed over.
            if (bDown && downHandler != null) downHandler.OnPointerDown(new PointerEventData());
            else if (!bDown && upHandler != null) upHandler.OnPointerUp(new PointerEventData());
            else continue;
            return null;
        }
        // Reached when no name was given, the name was not found, or nothing on the way up handles
        // the event.
        return "nothing visible to " + arrWords[0] + " there";
    }

    /// <summary>
    /// A visible object by name, or by a path of names and child numbers such as GridWord/0.
    /// </summary>
    public static GameObject Find(string sPath)
    {
        // The first part is searched depth-first through every root. Each later part steps one
        // level down, either by child index or by the first child with that name.
        string[] arrParts = sPath.Split('/');
        GameObject go = null;
        foreach (GameObject goRoot in Engine.Roots)
        {
            // ?? keeps the first match, so with duplicate names the earliest root in Engine.Roots
            // wins and later roots are not searched.
            go = go ?? FindByName(goRoot, arrParts[0]);
        }
        for (int i = 1; i < arrParts.Length && go != null; i++)
        {
            int iChild;
            GameObject goChild = null;
            if (int.TryParse(arrParts[i], out iChild))
            {
                // An index past the last child gives null and ends the path; GridWord/0, for
                // example, is the first child of GridWord.
                goChild = (iChild < go.transform.childCount) ? go.transform.GetChild(iChild).gameObject : null;
            }
            else
            {
                for (int j = 0; j < go.transform.childCount && goChild == null; j++)
                {
                    if (go.transform.GetChild(j).gameObject.name == arrParts[i]) goChild = go.transform.GetChild(j).gameObject;
                }
            }
            // Every step must itself be visible, so a path through a hidden child returns null.
            go = (goChild != null && ScreenPrinter.Visible(goChild)) ? goChild : null;
        }
        return go;
    }

    private static GameObject FindByName(GameObject go, string sName)
    {
        // Returning before the children means nothing under a hidden object is found, even a child
        // whose own check would pass.
        if (!ScreenPrinter.Visible(go)) return null;
        if (go.name == sName) return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject goFound = FindByName(go.transform.GetChild(i).gameObject, sName);
            if (goFound != null) return goFound;
        }
        return null;
    }
}
