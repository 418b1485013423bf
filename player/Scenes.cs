/*
 * Builds scenes in code. Register gives Engine one builder per scene name. Each builder creates a
 * root object carrying an AudioSource and the scene's component, then makes the child objects and
 * assigns them to that component's fields. The helpers in the Parts region make every object
 * through Obj, so names, parents and local positions follow one rule, and ScreenPrinter later
 * sorts siblings by those positions. Buttons get their handler through onClick. GameRead also
 * registers its picture buttons with the Player for numbered clicks, which is why Register keeps
 * the Player.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene that the code loads, as its scene file would: the objects and components that
/// the scene's class looks up or is handed, with the buttons wired to its handlers. Positions only
/// order what the screen shows, top to bottom and left to right.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Kept from Register so BuildGameRead can reach the Player's number handlers; it is null until
    /// Register runs.
    /// </summary>
    private static Player m_player;

    public static void Register(Player player)
    {
        m_player = player;
        // Each name must match the one the code passes to SceneManager.LoadScene. The builder is
        // passed as a delegate and is not run here.
        Engine.RegisterScene("PreStartup", BuildPreStartup);
        Engine.RegisterScene("Startup", BuildStartup);
        // The Splash scenes give their Background no parent, so it becomes a second root beside
        // the scene object rather than its child.
        Engine.RegisterScene("Splash", () => Root<Splash>("Splash").m_Background = Obj("Background", null).AddComponent<RawImage>());
        Engine.RegisterScene("Splash_iOS", () => Root<Splash_iOS>("Splash_iOS").m_Background = Obj("Background", null).AddComponent<RawImage>());
        Engine.RegisterScene("MenuMain", BuildMenuMain);
        Engine.RegisterScene("GameSelection", BuildGameSelection);
        Engine.RegisterScene("GameWrite", BuildGameWrite);
        Engine.RegisterScene("GameRead", BuildGameRead);
        Engine.RegisterScene("GameLearn", BuildGameLearn);
        Engine.RegisterScene("Information", BuildInformation);
        Engine.RegisterScene("InfoApacheLicense", BuildInfoApacheLicense);
        Engine.RegisterScene("SettingsGeneral", BuildSettingsGeneral);
    }

    private static void BuildPreStartup()
    {
        PreStartup scene = Root<PreStartup>("PreStartup");
        // Both children keep position 0,0. They still print in creation order, because the
        // printer's OrderBy is stable on equal keys.
        scene.m_Background = Obj("Background", scene.gameObject).AddComponent<RawImage>();
        scene.m_text = Label("Text", scene.gameObject);
    }

    private static void BuildStartup()
    {
        SceneStartup scene = Root<SceneStartup>("Startup");
        GameObject go = scene.gameObject;
        // Background at y 100 and the texts at 90 and 80 put them above the buttons at y 0 and
        // -10. EULA and Privacy share one row left to right, and Agree and DontAgree the row
        // below.
        GameObject goBackground = Obj("Background", go, 0, 100);
        goBackground.AddComponent<RawImage>();
        // The same Background object carries both the RawImage and the PrefBackground, and the
        // scene keeps only the PrefBackground.
        scene.m_Background = goBackground.AddComponent<PrefBackground>();
        scene.m_textReadLic = Label("PleaseRead", go, 0, 90);
        scene.m_ScrollView = Obj("ScrollView", go, 0, 80);
        // The CookieLaw text is a child of ScrollView, so it prints after ScrollView and is hidden
        // with it.
        scene.m_textScroll = Label("CookieLaw", scene.m_ScrollView);
        scene.m_butEULA = Button("EULA", go, scene.OnButtonEULAClick, true, -1, 0).GetComponent<Button>();
        scene.m_butPrivacy = Button("Privacy", go, scene.OnButtonPrivacyPolicyClick, true, 1, 0).GetComponent<Button>();
        scene.m_butContinue = Button("Agree", go, scene.OnButtonContinueClick, true, -1, -10).GetComponent<Button>();
        scene.m_butQuit = Button("DontAgree", go, scene.OnButtonQuitClick, true, 1, -10).GetComponent<Button>();
        // The two fonts are separate objects told apart by their names.
        scene.m_FontDefault = new Font { name = "default" };
        scene.m_FontAlternative = new Font { name = "alternative" };
        scene.m_audioButtonClick = Clip("click");
        // ChildLock builds its panel inactive, so the lock is off the screen until something
        // activates it.
        scene.m_goChildLock = ChildLock(go);
    }

    private static void BuildMenuMain()
    {
        SceneMenuMain scene = Root<SceneMenuMain>("MenuMain");
        // Exercises at y 10 prints above Information at y 0.
        scene.m_butGameSelection = Button("Exercises", scene.gameObject, scene.OnButtonGameSelectionClick, true, 0, 10);
        scene.m_butInformation = Button("Information", scene.gameObject, scene.OnButtonInformationClick, true, 0, 0);
        scene.m_audioButtonClick = Clip("click");
    }

    private static void BuildGameSelection()
    {
        SceneGameSelection scene = Root<SceneGameSelection>("GameSelection");
        GameObject go = scene.gameObject;
        // Top row at y 100: Sound at x -2 and Settings at -1 come before Exit at 2. These buttons
        // have no caption, so their lines show only the name and whatever their children carry.
        scene.m_butSound = Button("Sound", go, scene.OnButtonSoundClick, false, -2, 100);
        Obj("Icon", scene.m_butSound).AddComponent<Image>();
        scene.m_butSettings = Button("Settings", go, scene.OnButtonSettingsClick, false, -1, 100);
        // Exit and Buy are built but not kept in a field; they reach the scene only through their
        // click handlers.
        Button("Exit", go, scene.OnExitClick, false, 2, 100);
        scene.m_butPractiseWords = Button("PractiseWords", go, scene.OnButtonPractiseWordsClick, true, 0, 50);
        scene.m_butExtraLetters = Button("ExtraLetters", go, scene.OnButtonExtraLettersClick, true, 0, 40);
        scene.m_butWordLength = Button("WordLength", go, scene.OnButtonWordLengthClick, true, 0, 30);
        // The three game buttons share the row at y 0, left to right Write, Read, Learn, each with
        // an Icon child kept as an Image.
        scene.m_butGameWrite = Button("GameWrite", go, scene.OnButtonGameWriteClick, false, -1, 0);
        scene.m_imageWrite = Obj("Icon", scene.m_butGameWrite).AddComponent<Image>();
        scene.m_butGameRead = Button("GameRead", go, scene.OnButtonGameReadClick, false, 0, 0);
        scene.m_imageRead = Obj("Icon", scene.m_butGameRead).AddComponent<Image>();
        scene.m_butGameLearn = Button("GameLearn", go, scene.OnButtonGameLearnClick, false, 1, 0);
        scene.m_imageLearn = Obj("Icon", scene.m_butGameLearn).AddComponent<Image>();
        scene.m_goTrialInfo = Label("TrialInfo", go, 0, -50).gameObject;
        Button("Buy", go, scene.OnButtonBuyClick, false, 0, -60);
        // Sprites and clips are bare objects with a name, and ScreenPrinter shows a sprite as
        // "picture NAME", so a test can read which sprite is set.
        scene.m_spriteSoundOn = Picture("sound_on");
        scene.m_spriteSoundOff = Picture("sound_off");
        scene.m_audioButtonClick = Clip("click");
        scene.m_goChildLock = ChildLock(go);
    }

    private static void BuildGameWrite()
    {
        SceneGameWrite scene = Root<SceneGameWrite>("GameWrite");
        GameObject go = scene.gameObject;
        // Templates go under an inactive root, so the tile and the report row exist but Find never
        // reaches them and the printer never prints them.
        GameObject goPrefabs = Prefabs();
        scene.m_PrefabLetterTile = Obj("Tile", goPrefabs);
        scene.m_PrefabLetterTile.AddComponent<Image>();
        scene.m_PrefabLetterTile.AddComponent<CanvasGroup>();
        // The tile's Image colour is what the printer names, a CanvasGroup alpha of 0 hides it
        // from Visible, and its Text child holds the letter.
        scene.m_PrefabLetterTile.AddComponent<PrefLetterTile>();
        Label("Text", scene.m_PrefabLetterTile);
        // A report row holds two halves, A and B, each an Image with a Text, to fill
        // PrefSpellReportItem's fields.
        PrefSpellReportItem reportItem = Obj("Row", goPrefabs).AddComponent<PrefSpellReportItem>();
        scene.m_PrefabReportItem = reportItem.gameObject;
        reportItem.m_imageA = Obj("A", scene.m_PrefabReportItem).AddComponent<Image>();
        reportItem.m_txtA = Label("Text", reportItem.m_imageA.gameObject);
        reportItem.m_imageB = Obj("B", scene.m_PrefabReportItem).AddComponent<Image>();
        reportItem.m_txtB = Label("Text", reportItem.m_imageB.gameObject);

        scene.m_goButExit = Button("Exit", go, scene.OnExitClick, false, 2, 100);
        // InfoDialog is itself a captioned button, so clicking it by name calls
        // OnInfoDialogClicked.
        scene.m_goInfoDialog = Button("InfoDialog", go, scene.OnInfoDialogClicked, true, 0, 90);
        scene.m_goPanelGame = Obj("PanelGame", go, 0, 50);
        // Labels places the three score texts at x 0, 1 and 2 on y 100 inside the panel, so they
        // print in that order as separate lines.
        scene.m_arrScore = Labels(scene.m_goPanelGame, 100, "WordNr", "Right", "Wrong");
        scene.m_imageWord = Obj("Picture", scene.m_goPanelGame, 0, 80).AddComponent<Image>();
        scene.m_imageCorrectOrIncorrect = Obj("Result", scene.m_goPanelGame, 1, 80).AddComponent<Image>();
        // GridWord at y 60 prints above GridSource at 40. Both grids start empty here, so each
        // prints as a name with no cells.
        scene.m_goGridWord = Grid("GridWord", scene.m_goPanelGame, 60);
        scene.m_goGridSource = Grid("GridSource", scene.m_goPanelGame, 40);
        scene.m_butQuestion = Button("Check", scene.m_goPanelGame, scene.OnQuestionButton, false, 0, 20);
        scene.m_butNext = Button("Next", scene.m_goPanelGame, scene.OnNextButton, false, 1, 20);
        // At y -100 the particles sort after the panel's other children.
        scene.m_goStarParticle = Particles("Stars", scene.m_goPanelGame);
        scene.m_spriteCorrectAnswer = Picture("correct");
        scene.m_spriteIncorrectAnswer = Picture("incorrect");
        // An empty array rather than null, so a loop over it does nothing.
        scene.m_arrPanels = new GameObject[0];
        // Finished puts PanelResult at y 10 straight under the scene root, so it prints before
        // PanelFinished at y 0.
        Finished(go, out scene.m_goPanelFinishedResult, out scene.m_arrFinishedLabels, out scene.m_arrFinishedApes, out scene.m_arrObjParticleSystems);
        scene.m_goPanelFinished = Obj("PanelFinished", go, 0, 0);
        scene.m_gridReport = Grid("Report", scene.m_goPanelFinished, 0);
        // Retry sits at y -10 inside PanelFinished, after the report grid at y 0.
        Button("Retry", scene.m_goPanelFinished, scene.OnRetryClick, false, 0, -10);
        scene.m_audioCorrect = Clip("correct");
        scene.m_audioIncorrect = Clip("incorrect");
        scene.m_audioButtonClick = Clip("click");
        scene.m_audioCoins = Clip("coins");
    }

    private static void BuildGameRead()
    {
        SceneGameRead scene = Root<SceneGameRead>("GameRead");
        GameObject go = scene.gameObject;
        // GameRead's report row has only half A. Prefabs() makes a new inactive root for it.
        PrefReadReportItem reportItem = Obj("Row", Prefabs()).AddComponent<PrefReadReportItem>();
        scene.m_PrefabReportItem = reportItem.gameObject;
        reportItem.m_imageA = Obj("A", scene.m_PrefabReportItem).AddComponent<Image>();
        reportItem.m_txtA = Label("Text", reportItem.m_imageA.gameObject);

        scene.m_goButExit = Button("Exit", go, scene.OnExitClick, false, 2, 100);
        scene.m_goInfoDialog = Button("InfoDialog", go, scene.OnInfoDialogClicked, true, 0, 90);
        scene.m_goPanelGame = Obj("PanelGame", go, 0, 50);
        scene.m_arrScore = Labels(scene.m_goPanelGame, 100, "WordNr", "Right", "Wrong");
        scene.m_labPuzzleWord = Label("Word", scene.m_goPanelGame, 0, 80).gameObject;
        scene.m_imageCorrectOrIncorrect = Obj("Result", scene.m_goPanelGame, 1, 80).AddComponent<Image>();
        // Four pictures, built in the loop below as buttons Picture0 to Picture3 at x 0 to 3 on y
        // 60.
        scene.m_arrWordImages = new Image[4];
        // Cleared first, so a rebuild of the scene leaves no entries for buttons from an earlier
        // build.
        m_player.m_dictNumberHandlers.Clear();
        for (int i = 0; i < scene.m_arrWordImages.Length; i++)
        {
            // A fresh copy of i on each pass, so each onClick lambda captures its own index:
            // Picture2 calls OnImageClicked(2) and not the loop's final value 4.
            int iImage = i;
            // The highlight is drawn on the frame, the button around each picture.
            GameObject goFrame = Button("Picture" + i, scene.m_goPanelGame, () => scene.OnImageClicked(iImage), false, i, 60);
            // The same handler is also registered for numbers, so "click Picture1 3" calls
            // OnImageClicked(3) instead of 1.
            m_player.m_dictNumberHandlers[goFrame.GetComponent<Button>()] = scene.OnImageClicked;
            scene.m_arrWordImages[i] = Obj("Image", goFrame).AddComponent<Image>();
        }
        scene.m_butQuestion = Button("Check", scene.m_goPanelGame, scene.OnQuestionButton, false, 0, 20);
        scene.m_butNext = Button("Next", scene.m_goPanelGame, scene.OnNextButton, false, 1, 20);
        scene.m_goStarParticle = Particles("Stars", scene.m_goPanelGame);
        scene.m_spriteCorrectAnswer = Picture("correct");
        scene.m_spriteIncorrectAnswer = Picture("incorrect");
        scene.m_spriteImageBackside = Picture("backside");
        // Here the labels go to m_arrFinishedScore, where GameWrite keeps them in
        // m_arrFinishedLabels.
        Finished(go, out scene.m_goPanelFinishedResult, out scene.m_arrFinishedScore, out scene.m_arrFinishedApes, out scene.m_arrObjParticleSystems);
        scene.m_goPanelFinished = Obj("PanelFinished", go, 0, 0);
        scene.m_gridReport = Grid("Report", scene.m_goPanelFinished, 0);
        Button("Retry", scene.m_goPanelFinished, scene.OnRetryClick, false, 0, -10);
        scene.m_audioCorrect = Clip("correct");
        scene.m_audioIncorrect = Clip("incorrect");
        scene.m_audioButtonClick = Clip("click");
        scene.m_audioCoins = Clip("coins");
    }

    private static void BuildGameLearn()
    {
        SceneGameLearn scene = Root<SceneGameLearn>("GameLearn");
        GameObject go = scene.gameObject;
        Button("Exit", go, scene.OnExitClick, false, 2, 100);
        // Background at y 90 and Picture at 80 print before the word at 60 and the Prev and Next
        // row at 0.
        scene.m_imageBackground = Obj("Background", go, 0, 90).AddComponent<Image>();
        scene.m_imageWord = Obj("Picture", go, 0, 80).AddComponent<Image>();
        scene.m_labPuzzleWord = Label("Word", go, 0, 60).gameObject;
        scene.m_butPrev = Button("Prev", go, scene.OnPrevButton, false, -1, 0);
        scene.m_butNext = Button("Next", go, scene.OnNextButton, false, 1, 0);
        scene.m_audioButtonClick = Clip("click");
        scene.m_audioCoins = Clip("coins");
    }

    private static void BuildInformation()
    {
        SceneInformation scene = Root<SceneInformation>("Information");
        GameObject go = scene.gameObject;
        Button("Exit", go, scene.OnExitClick, false, 2, 100);
        scene.m_label = Label("Info", go, 0, 90);
        // Five link buttons share one row at x 0 to 4, printed left to right; Licence sits alone
        // below them at y -10.
        Button("Site", go, scene.onPress_site, false, 0, 0);
        Button("Fuzzimo", go, scene.onPress_fuzzimo, false, 1, 0);
        Button("Freepik", go, scene.onPress_freepik, false, 2, 0);
        Button("FreeSFX", go, scene.onPress_freeSFX, false, 3, 0);
        Button("McKinneySound", go, scene.onPress_mckinneysound, false, 4, 0);
        Button("Licence", go, scene.OnApacheLicense, false, 0, -10);
        scene.m_audioButtonClick = Clip("click");
    }

    private static void BuildInfoApacheLicense()
    {
        SceneInfoApacheLic scene = Root<SceneInfoApacheLic>("InfoApacheLicense");
        Button("Exit", scene.gameObject, scene.OnExitClick, false, 2, 100);
        scene.m_label = Label("Licence", scene.gameObject, 0, 90);
        scene.m_label.text = "Licensed under the Apache License, Version 2.0: http://www.apache.org/licenses/LICENSE-2.0";
        scene.m_audioButtonClick = Clip("click");
    }

    private static void BuildSettingsGeneral()
    {
        SceneSettingsGeneral scene = Root<SceneSettingsGeneral>("SettingsGeneral");
        GameObject go = scene.gameObject;
        Button("Exit", go, scene.OnExitClick, false, 2, 100);
        // The toggle is a captioned button that also carries PrefToggleButton; that component's on
        // and off sprites, audio source and clip are set just after.
        scene.m_butUppercase = Button("Uppercase", go, scene.OnButtonUppercaseClick, true, 0, 50).AddComponent<PrefToggleButton>();
        scene.m_butUppercase.m_spriteOn = Picture("toggle_on");
        scene.m_butUppercase.m_spriteOff = Picture("toggle_off");
        // Shares the AudioSource that Root added to the scene object.
        scene.m_butUppercase.m_audioSource = go.GetComponent<AudioSource>();
        scene.m_butUppercase.m_audioClip = Clip("click");
        scene.m_butWordsPerTest = Button("WordsPerTest", go, scene.OnButtonWordsPerTestClick, true, 0, 40);
        scene.m_audioButtonClick = Clip("click");
    }

    #region Parts
    /// <summary>
    /// The parent is set with worldPositionStays false and the local position afterwards, so fX and
    /// fY place the object among its siblings; a null parent makes a root.
    /// </summary>
    private static GameObject Obj(string sName, GameObject goParent, float fX = 0, float fY = 0)
    {
        GameObject go = new GameObject(sName);
        if (goParent != null) go.transform.SetParent(goParent.transform, false);
        go.transform.localPosition = new Vector3(fX, fY, 0);
        return go;
    }

    /// <summary>
    /// Every scene root gets an AudioSource before its component is added.
    /// </summary>
    private static T Root<T>(string sName) where T : MonoBehaviour, new()
    {
        GameObject go = Obj(sName, null);
        go.AddComponent<AudioSource>();
        return go.AddComponent<T>();
    }

    private static Text Label(string sName, GameObject goParent, float fX = 0, float fY = 0)
    {
        return Obj(sName, goParent, fX, fY).AddComponent<Text>();
    }

    /// <summary>
    /// Each label's x is its index, so on row fY the labels print in the order given.
    /// </summary>
    private static GameObject[] Labels(GameObject goParent, float fY, params string[] arrNames)
    {
        GameObject[] arrLabels = new GameObject[arrNames.Length];
        for (int i = 0; i < arrNames.Length; i++)
        {
            arrLabels[i] = Label(arrNames[i], goParent, i, fY).gameObject;
        }
        return arrLabels;
    }

    /// <summary>
    /// Every button gets an Image, so ColourName can read its colour. bCaption adds a Text child
    /// named Text, which the printer collects into the button's line.
    /// </summary>
    private static GameObject Button(string sName, GameObject goParent, UnityAction action, bool bCaption, float fX, float fY)
    {
        GameObject go = Obj(sName, goParent, fX, fY);
        go.AddComponent<Image>();
        go.AddComponent<Button>().onClick.AddListener(action);
        if (bCaption) Label("Text", go);
        return go;
    }

    private static GameObject Grid(string sName, GameObject goParent, float fY)
    {
        GameObject go = Obj(sName, goParent, 0, fY);
        // The GridLayoutGroup is what makes the printer put this object's children on one line as
        // cells.
        go.AddComponent<GridLayoutGroup>();
        return go;
    }

    private static GameObject Particles(string sName, GameObject goParent)
    {
        // At y -100 a particle object sorts after siblings with a higher y.
        GameObject go = Obj(sName, goParent, 0, -100);
        go.AddComponent<ParticleSystem>();
        return go;
    }

    /// <summary>
    /// The result of a round: percent, right and wrong counts, five reward cups and two fireworks.
    /// </summary>
    private static void Finished(GameObject goParent, out GameObject goPanel, out GameObject[] arrLabels, out Image[] arrCups, out GameObject[] arrFireworks)
    {
        // PanelResult holds the three labels on y 10 and, below them on y 0, the cups Cup0 to Cup4
        // at x 0 to 4.
        goPanel = Obj("PanelResult", goParent, 0, 10);
        arrLabels = Labels(goPanel, 10, "Percent", "RightCount", "WrongCount");
        arrCups = new Image[5];
        for (int i = 0; i < arrCups.Length; i++)
        {
            arrCups[i] = Obj("Cup" + i, goPanel, i, 0).AddComponent<Image>();
            // Each cup gets an Animator, which the printer reports as "(animation STATE)" once a
            // state has been played.
            arrCups[i].gameObject.AddComponent<Animator>();
        }
        // Both fireworks sit at y -100, after the cups.
        arrFireworks = new[] { Particles("Fireworks0", goPanel), Particles("Fireworks1", goPanel) };
    }

    private static GameObject ChildLock(GameObject goParent)
    {
        // The Close button at x 1 sorts to the right of the HoldFor text at x 0.
        GameObject go = Obj("ChildLock", goParent, 0, -100);
        PrefChildLockLT childLock = go.AddComponent<PrefChildLockLT>();
        childLock.m_textInfo = Label("HoldFor", go);
        Button("Close", go, childLock.OnButtonCloseClick, false, 1, 0);
        // Deactivated after its children are built. While inactive, the object and all its
        // children are invisible to Find and to the printer.
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Prefabs are kept under an inactive object, so they are never awake or on the screen.
    /// </summary>
    private static GameObject Prefabs()
    {
        GameObject go = Obj("Prefabs", null);
        go.SetActive(false);
        return go;
    }

    private static AudioClip Clip(string sName)
    {
        // Each clip has a name and a fixed length of 0.5 s.
        return new AudioClip { name = sName, length = 0.5f };
    }

    private static Sprite Picture(string sName)
    {
        return new Sprite { name = sName };
    }
    #endregion
}
