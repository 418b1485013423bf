/*
 * Turns the engine's object tree into text. Print writes the active scene's name, describes the
 * visible roots in screen order, then lists Engine.Events and clears them, so each event prints
 * once. Describe recurses through visible children in the same order; it prints a grid as one line
 * of cells, and a button together with everything under it as one line. Own and CellParts pick out
 * texts, named colours, sprites, playing particles and played animations. Player.Find uses Visible
 * too, so anything that can be clicked is on the printed screen.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Prints what a person would see: the scene's name, then each visible object with its texts,
/// pictures and the colours that carry meaning, top to bottom and left to right; a grid on one
/// line, a cell per child; then what happened off the screen.
/// </summary>
public static class ScreenPrinter
{
    /// <summary>
    /// Only these exact RGBA values get a name, so any other colour prints nothing, even one a step
    /// off. Two different values both map to yellow.
    /// </summary>
    private static readonly Dictionary<(byte, byte, byte, byte), string> m_dictColourNames = new Dictionary<(byte, byte, byte, byte), string>
    {
        { (51, 160, 72, 255), "green" },
        { (190, 32, 38, 255), "red" },
        { (230, 200, 30, 255), "yellow" },
        { (225, 225, 0, 255), "yellow" },
    };

    public static bool Visible(GameObject go)
    {
        CanvasGroup canvasGroup = go.GetComponent<CanvasGroup>();
        // activeInHierarchy is false when any ancestor is inactive. A CanvasGroup counts only on
        // the object itself, where an alpha of 0 hides it.
        return go.activeInHierarchy && (canvasGroup == null || canvasGroup.alpha > 0);
    }

    public static string Print()
    {
        StringBuilder sb = new StringBuilder();
        sb.AppendLine("== " + Engine.ActiveScene + " ==");
        foreach (GameObject go in Ordered(Engine.Roots)) Describe(go, sb);
        foreach (string sEvent in Engine.Events) sb.AppendLine("> " + sEvent);
        // Cleared after printing, so the next screen shows only the events since this one.
        Engine.Events.Clear();
        return sb.ToString();
    }

    private static IEnumerable<GameObject> Children(GameObject go)
    {
        for (int i = 0; i < go.transform.childCount; i++) yield return go.transform.GetChild(i).gameObject;
    }

    private static IEnumerable<GameObject> Ordered(IEnumerable<GameObject> listObjects)
    {
        // Highest y first, then lowest x; ties keep their source order because OrderBy is stable.
        // For example, y 100 x 2 comes before y 90 x 0. ToList fixes the order once before
        // printing.
        return listObjects.Where(Visible).OrderBy(go => -go.transform.localPosition.y).ThenBy(go => go.transform.localPosition.x).ToList();
    }

    private static void Describe(GameObject go, StringBuilder sb)
    {
        // A grid stops the recursion: its children appear only as cells, and a hidden child still
        // gets a cell.
        if (go.GetComponent<GridLayoutGroup>() != null)
        {
            sb.AppendLine(go.name + ": " + string.Join(" ", Children(go).Select(Cell)));
            return;
        }
        List<string> listParts = new List<string>();
        if (go.GetComponent<Button>() != null)
        {
            Collect(go, listParts);
            // A button prints as [NAME] followed by everything Collect gathered, so its caption
            // and icon share its line and are not printed again.
            sb.AppendLine(string.Join(" ", new[] { "[" + go.name + "]" }.Concat(listParts)));
            return;
        }
        Own(go, listParts);
        // An object with nothing of its own prints no line, but its children are still described.
        if (listParts.Count > 0) sb.AppendLine(go.name + ": " + string.Join(" ", listParts));
        foreach (GameObject goChild in Ordered(Children(go))) Describe(goChild, sb);
    }

    private static void Collect(GameObject go, List<string> listParts)
    {
        Own(go, listParts);
        foreach (GameObject goChild in Ordered(Children(go))) Collect(goChild, listParts);
    }

    private static void Own(GameObject go, List<string> listParts)
    {
        Text text = go.GetComponent<Text>();
        // Newlines inside a text are followed by four spaces, so a multi-line text stays indented
        // under its line.
        if (text != null && text.text.Length > 0) listParts.Add("\"" + text.text.Replace("\n", "\n    ") + "\"");
        string sColour = ColourName(go);
        if (sColour != null) listParts.Add(sColour);
        Image image = go.GetComponent<Image>();
        Sprite sprite = (image != null) ? (image.overrideSprite ?? image.sprite) : null;
        if (sprite) listParts.Add("picture " + sprite.name);
        RawImage rawImage = go.GetComponent<RawImage>();
        if (rawImage != null && rawImage.texture) listParts.Add("picture " + rawImage.texture.name);
        ParticleSystem particles = go.GetComponent<ParticleSystem>();
        if (particles != null && particles.isPlaying) listParts.Add("(playing)");
        Animator animator = go.GetComponent<Animator>();
        if (animator != null && animator.playedState != null) listParts.Add("(animation " + animator.playedState + ")");
    }

    /// <summary>
    /// A cell shows its texts, each coloured part as colour:text; "_" when empty, "[ ]" when hidden.
    /// </summary>
    private static string Cell(GameObject go)
    {
        if (!Visible(go)) return "[ ]";
        List<string> listParts = new List<string>();
        CellParts(go, listParts);
        return "[" + (listParts.Count > 0 ? string.Join(" ", listParts) : "_") + "]";
    }

    private static void CellParts(GameObject go, List<string> listParts)
    {
        string sColour = ColourName(go);
        if (sColour != null)
        {
            // A coloured cell joins the texts of the active Text components on it and below it,
            // and stops there; a green tile holding A prints [green:A].
            string sTexts = string.Concat(go.GetComponentsInChildren<Text>().Select(t => t.text));
            listParts.Add(sColour + ":" + (sTexts.Length > 0 ? sTexts : "_"));
            return;
        }
        Text text = go.GetComponent<Text>();
        if (text != null && text.text.Length > 0) listParts.Add(text.text);
        // An uncoloured object adds its own text, then recurses only into its visible children.
        foreach (GameObject goChild in Children(go).Where(Visible)) CellParts(goChild, listParts);
    }

    private static string ColourName(GameObject go)
    {
        Graphic graphic = go.GetComponent<Image>();
        if (graphic == null) return null;
        Color32 colour = graphic.color;
        string sName;
        // The colour is converted to Color32 bytes first, so the lookup compares exact byte
        // values.
        return m_dictColourNames.TryGetValue((colour.r, colour.g, colour.b, colour.a), out sName) ? sName : null;
    }
}
