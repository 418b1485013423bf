/*
 * Runs one spelling round. For each word it shows a picture, a row of empty slots with one per
 * character of the translation, and a row of source letter tiles that the player moves into the
 * slots by clicking. Start builds the WordPuzzle and loads the first word, and each tile sends its
 * pointer-down back through the message name set in InitLetterTile. The selection lives in
 * m_goLastClickedTile, and the next slot click places, swaps or returns a letter. OnQuestionButton
 * scores the word and records a QuestionResult, and OnNextButton advances until the round's word
 * count is reached, after which UpdateScreen draws the finished panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class SceneGameWrite : MonoBehaviour
{
	public GameObject		m_goButExit;
	public GameObject[]		m_arrObjParticleSystems;
	public GameObject		m_goStarParticle;

	public Image	m_imageCorrectOrIncorrect;
	public Sprite	m_spriteCorrectAnswer;
	public Sprite	m_spriteIncorrectAnswer;

	public Image	m_imageWord;
	public GameObject	m_butQuestion;
	public GameObject	m_butNext;
	public GameObject	m_PrefabLetterTile;
	public GameObject	m_goGridSource;
	public GameObject	m_goGridWord;
	public GameObject[]	m_arrScore;
	public GameObject[]	m_arrFinishedLabels;

	public GameObject		m_goInfoDialog;
	public GameObject[]		m_arrPanels;

	public Image[]	m_arrFinishedApes;

	public GameObject		m_goPanelGame;
	public GameObject		m_goPanelFinished;
	public GameObject		m_goPanelFinishedResult;
	public GameObject		m_gridReport;
	public GameObject		m_PrefabReportItem;

	/* SOUNDS */
	public AudioClip		m_audioCorrect;
	public AudioClip		m_audioIncorrect;
	public AudioClip		m_audioButtonClick;
	public AudioClip		m_audioCoins;

	// reward sprites
	private Sprite				m_spriteFinishedReward;
	private Sprite				m_spriteFinishedRewardEmpty;
	private const string		PUZZLE_IMAGES_PATH = "puzzle_images/"; 

	// private properties
	private ParticleSystem				m_ParticleObj;
	private bool						m_bCorrectAnswer;
	/// <summary>
	/// Set once the answer is checked. While set, every tile click handler returns early, until
	/// InitializeForPuzzle clears it for the next word.
	/// </summary>
	private bool						m_bSolved;
	private int							m_iCorrectAnswers;
	private int							m_iIncorrectAnswers;
	/// <summary>
	/// Switches UpdateScreen from the running score to the finished panel. Once it is set, the next
	/// OnNextButton leaves the scene.
	/// </summary>
	private bool						m_bFinished;
	private WordPuzzle					m_puzzle;
	private PuzzleWord					m_puzzleWord;
	/// <summary>
	/// Words in this round, capped by both the puzzle's word count and the words_per_test setting.
	/// LoadNextPuzzle and OnNextButton treat this minus one as the last puzzle number.
	/// </summary>
	private int							m_iNrOfWordsInTest;

	/// <summary>
	/// Tile currently selected in either grid, or null. Only SetLastClicked changes it, and its
	/// grid decides what the next slot click does.
	/// </summary>
	private GameObject					m_goLastClickedTile;
	/// <summary>
	/// Colour the selected tile had before it was highlighted, put back by SetLastClicked when a
	/// source tile loses the selection.
	/// </summary>
	private Color						m_ColorLastClicked;
	private Color32						m_ColorBlue = new Color32(66, 92, 169, 0xFF);
	/// <summary>
	/// Black at alpha 90 of 255, used for empty word slots.
	/// </summary>
	private Color32						m_ColorLightBlueTrans = new Color32(0, 0, 0, 90);
	private Color32						m_ColorGreen = new Color32(51, 160, 72, 0xFF);
	private Color32						m_ColorRed = new Color32(190, 32, 38, 0xFF);

	private const string				GAME_TYPE_STRING = "GAME_WRITE";

	private bool									m_bGerman;
	private List<GameObject>				m_listReportElements;
	/// <summary>
	/// One entry per checked word, in order; it feeds the report rows and the totals on the
	/// finished panel.
	/// </summary>
	private List<QuestionResult>			m_listQuestionResult;

	public SceneGameWrite(){}

	#region MonoBehaviour
	void Awake ()
	{
		PlayButtonSound();
	}

	// Use this for initialization
	void Start ()
	{
		m_listQuestionResult = new List<QuestionResult>();
		// Case-insensitive, so "de" and "DE" both count.
		m_bGerman = (string.Compare(AppSettings.GetLanguageCode(), "de", true) == 0);
		Log.Msg(m_bGerman == true ? "this is german" : "not german");
		string sItemRelPath = "theme_jungle";
		
		m_spriteFinishedReward = Resources.Load<Sprite> (sItemRelPath + "_reward");
		m_spriteFinishedRewardEmpty = Resources.Load<Sprite> (sItemRelPath + "_reward_empty");
		if (m_spriteFinishedReward == null || m_spriteFinishedRewardEmpty == null) {
			Debug.LogWarning ("Reward sprites not loaded");
		} 

		// Number practice uses the maximum word length instead of the user's max_letters setting.
		m_puzzle = new WordPuzzle(0, AppSettings.GetLanguageCode(), AppSettings.practise_numbers ? AppSettings.MAX_WORD_LENGTH : AppSettings.max_letters, AppSettings.practise_numbers, true, true, AppConfig.IsLimitedVersion());
		// Example: 30 words available with words_per_test 10 gives a round of 10, and 6 available
		// gives 6.
		m_iNrOfWordsInTest = Math.Min(m_puzzle.GetNrOfWords(), AppSettings.words_per_test);

		LoadCurrentPuzzle();

		Helper.ShowBannerAd (true);	// show add even when info dialog is on
		Helper.LoadInterstitialAd ();	// load as early as possible

		// LeaveScene(true) sets this flag before it reloads this scene.
		if (AppSettings.retry_exercise) {
			ShowGamePanel();		// skip info panel when player retries game
		} else {
			ShowInfoDialog();		// new game -> show info panel
		}
	}

	void OnDestroy()
	{
	}

	#endregion

	// panel management
	public void ShowInfoDialog()
	{
		Helper.SetObjectVisible(m_goButExit, false);
		Helper.SetObjectVisible (m_goInfoDialog, true);
		Helper.SetObjectVisible (m_goPanelGame, false);
		Helper.SetObjectVisible (m_goPanelFinished, false);
		Helper.SetObjectVisible (m_goPanelFinishedResult, false);
	
		// Builds the instructions from localised strings, one per line, with a blank line before
		// the start prompt.
		string sInfoDialog = string.Empty;
		sInfoDialog += AndroidStringsReader.GetString("game_info_selection") + "\n";
		sInfoDialog += AndroidStringsReader.GetString("game_info_deletion") + "\n";
		sInfoDialog += AndroidStringsReader.GetString("game_info_check") + "\n";
		sInfoDialog += AndroidStringsReader.GetString("game_info_next_word") + "\n\n";
		sInfoDialog += AndroidStringsReader.GetString("game_info_start"); 
		Helper.SetChildText (m_goInfoDialog, sInfoDialog);
	}

	private void ShowGamePanel()
	{
		Helper.SetObjectVisible(m_goButExit, true);
		Helper.SetObjectVisible (m_goPanelGame, true);
		Helper.SetObjectVisible (m_goInfoDialog, false);
		Helper.SetObjectVisible (m_goPanelFinished, false);
		Helper.SetObjectVisible (m_goPanelFinishedResult, false);

	}
	private void ShowFinishedPanel()
	{
		Helper.SetObjectVisible (m_goPanelGame, false);
		Helper.SetObjectVisible (m_goInfoDialog, false);
		Helper.SetObjectVisible (m_goPanelFinished, true);
		Helper.SetObjectVisible (m_goPanelFinishedResult, true);
		InitFinishedReport();
	}

	private void ShowRewardsAnimation()
	{
		// some delay to simulate mecanic looking animation..
		for (int i=0; i<m_arrFinishedApes.Length; i++) {
			// Each image starts 0.8 seconds after the previous one: index 0 starts at once and
			// index 4 after 3.2 seconds.
			StartCoroutine(CoroutinePlayRewardAnimation(i, i*0.8f));
		}
	}

	private IEnumerator CoroutinePlayRewardAnimation(int iAnimationIndex, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);
		m_arrFinishedApes [iAnimationIndex].GetComponent<Animator> ().Play ("Reward");
	}

	private void ShowFireWorks()
	{
		foreach (GameObject goFireWorks in m_arrObjParticleSystems) {
			goFireWorks.GetComponent<ParticleSystem>().Play ();
		}
	}
	
	/// <summary>
	/// Adds one report row per QuestionResult under m_gridReport, numbered from 1, then sizes the
	/// grid to hold them all.
	/// </summary>
	private void InitFinishedReport()
	{
		m_listReportElements = new List<GameObject>();
		int i=1;
		foreach(QuestionResult result in m_listQuestionResult)
		{
			GameObject goReportElement = Instantiate(m_PrefabReportItem);
			m_listReportElements.Add (goReportElement);
			goReportElement.transform.SetParent (m_gridReport.transform,false);
			goReportElement.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
			goReportElement.GetComponent<PrefSpellReportItem>().Initialize(i.ToString(),result);
			i++;
		}

		// Height is the row count times the cell height plus vertical spacing, and width 0 leaves
		// it to the anchors. Example: 10 rows with cell 80 and spacing 10 gives 900.
		m_gridReport.GetComponent<RectTransform>().sizeDelta = new Vector2(0.0f, 
		                                                                   (m_gridReport.GetComponent<GridLayoutGroup>().cellSize.y+(m_gridReport.GetComponent<GridLayoutGroup>().spacing.y))*(m_listQuestionResult.Count));
	}

	public void OnInfoDialogClicked()
	{
		ShowGamePanel();
	}
	#region Word and Tile Gridding

	/// <summary>
	/// Creates one empty slot per character of the translation. ShowCheckedAnswer relies on this
	/// count when it indexes the translation by slot position.
	/// </summary>
	private void InitWordTiles()
	{
		ClearGridTiles (m_goGridWord);
		int iNrOfLetters = m_puzzleWord.m_sTranslation.Length;

		for(int i=0; i<iNrOfLetters; i++)
		{
			GameObject goLetterTile = Instantiate (m_PrefabLetterTile);
			goLetterTile.transform.SetParent(m_goGridWord.transform,false);
			InitLetterTile(goLetterTile, string.Empty, m_ColorLightBlueTrans, false);
		}
		UpdateGridSizeAndPos(m_goGridWord);
	}

	/// <summary>
	/// Creates one clickable source tile per entry of the word's letter list.
	/// </summary>
	private void InitSourceTiles()
	{
		ClearGridTiles (m_goGridSource);
		foreach(string sLetter in m_puzzleWord.m_listLetters)
		{
			GameObject goLetterTile = Instantiate (m_PrefabLetterTile);
			goLetterTile.GetComponent<RectTransform>().SetParent(m_goGridSource.transform,false);
			InitLetterTile(goLetterTile, sLetter, m_ColorBlue, true);
		}
		UpdateGridSizeAndPos(m_goGridSource);
	}

	private void SetLetterTileColor(GameObject but, Color32 col)
	{
		Image img = but.GetComponent<Image>();
		img.color = col;
	}

	private void UpdateWordLetterColors()
	{	// update trasparent blue panel colors
		RectTransform rTrans = m_goGridWord.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			if(Helper.GetChildText(goLetterTile).Length == 0) {
				SetLetterTileColor(goLetterTile, m_ColorLightBlueTrans);
			} else {
				SetLetterTileColor(goLetterTile, m_ColorBlue);
			}
		}
	}

	/// <summary>
	/// Source tiles and word slots share one prefab. Only the message name differs, and that name
	/// routes a click to OnMessageSourceTilePointerDown or OnMessageWordTilePointerDown.
	/// </summary>
	private GameObject InitLetterTile(GameObject goTile, string sLetter, Color32 col, bool bGridSource)
	{
		SetLetterTileColor(goTile, col);
		Helper.SetChildText(goTile, sLetter);

		goTile.GetComponentInChildren<Text>().fontSize = 58;

		if(bGridSource)
		{
			goTile.GetComponent<PrefLetterTile>().SetMessageReceiver(gameObject,"OnMessageSourceTilePointerDown");
		} else {
			goTile.GetComponent<PrefLetterTile>().SetMessageReceiver(gameObject,"OnMessageWordTilePointerDown");
		}
		return goTile;
	}

	/// <summary>
	/// Each child is detached before Destroy because Destroy only takes effect at the end of the
	/// frame. Without SetParent(null), childCount would never drop and the loop would not end.
	/// </summary>
	private void ClearGridTiles(GameObject goGrid)
	{
		RectTransform rTrans = goGrid.GetComponent<RectTransform> ();
		Transform tTrans = null;
		while(rTrans.childCount > 0) {
			tTrans = rTrans.GetChild(0);
			tTrans.SetParent(null);
			Destroy (tTrans.gameObject);
		}
	}

	/// <summary>
	/// Counts only the new tiles, because ClearGridTiles already detached the old ones. Example: 5
	/// tiles with cell width 100 and spacing 10 give a width of 550.
	/// </summary>
	private void UpdateGridSizeAndPos(GameObject goGrid)
	{
		int iNumLetters = goGrid.transform.childCount;
		float fGridSizeX = (goGrid.GetComponent<GridLayoutGroup>().cellSize.x + (goGrid.GetComponent<GridLayoutGroup>().spacing.x))*iNumLetters;

		goGrid.GetComponent<RectTransform>().sizeDelta = new Vector2(fGridSizeX, 0.0f);
	}
	#endregion

	#region game logic and event handling
	void Update()
	{
		// Escape, which is the Android back button, goes straight to game selection and skips the
		// ad handling in LeaveScene.
		if(Input.GetKey (KeyCode.Escape)) {
			Helper.LoadScene("GameSelection");
		}
	}

	/// <summary>
	/// When ads are required, shows a video ad and plays the coins sound only if coins_collected
	/// rose during that call. It then stores the retry flag that Start reads and loads either this
	/// scene again or game selection.
	/// </summary>
	private void LeaveScene(bool bRetry=false)
	{
		if (AppConfig.MustShowAds ()) {
			int iCoinsCollected = AppSettings.coins_collected;
			Helper.ShowVideoAd();	// only continue when next button is pressed
			if (AppConfig.ISCoinsVersion() && AppSettings.coins_collected > iCoinsCollected && AppSettings.sound_enabled) {
				StartCoroutine("PlayCoinsSound");
			}
		}
		AppSettings.retry_exercise = bRetry;	// set flag for is retried
		Helper.LoadScene(bRetry ? "GameWrite" : "GameSelection");
	}

	private IEnumerator PlayCoinsSound()
	{
		GetComponent<AudioSource>().PlayOneShot(m_audioCoins);
		yield return new WaitForSeconds(m_audioCoins.length);
	}

	public void LoadCurrentPuzzle()
	{
		// Uses whatever word the puzzle currently points at. Start is the only caller.
		m_puzzleWord = m_puzzle.GetPuzzleWord();
		InitializeForPuzzle();
		UpdateScreen();
	}

	public void LoadNextPuzzle(bool bPrevious)
	{
		// On the last word of the round this only marks the round finished and does not advance.
		// Example: with 10 words, puzzle number 9 is the last.
		if (m_puzzle.GetPuzzleNr () == m_iNrOfWordsInTest - 1) {
			m_bFinished = true;
			Helper.SetObjectVisible(m_butNext, true);
			UpdateScreen();
			return;
		}

		m_puzzleWord = m_puzzle.GetPrevNextPuzzle(bPrevious);
		InitializeForPuzzle();
		UpdateScreen();
	}

	/// <summary>
	/// Resets per-word state. It clears the solved lock, hides the check, next and verdict UI,
	/// shows the source grid again after a correct answer hid it, loads the picture and rebuilds
	/// both grids.
	/// </summary>
	public void InitializeForPuzzle()
	{
		m_bSolved = false;
		Helper.SetObjectVisible(m_butQuestion, false);
		Helper.SetObjectVisible(m_butNext, false);
		Helper.SetObjectVisible(m_imageCorrectOrIncorrect.gameObject, false);

		Helper.SetObjectVisible(m_goGridSource, true);

		// The picture is looked up by the word's English form.
		string sResFilePath = PUZZLE_IMAGES_PATH + m_puzzleWord.m_sEnglish;
		// destroy texture if it exists
		if(m_imageWord.sprite)
			Destroy (m_imageWord.sprite.texture);
		Helper.LoadCompressedResourceImageToSprite(sResFilePath, m_imageWord);

		InitWordTiles ();	// set letter spots that will be filled by dragging
		InitSourceTiles();	// set source letters
		UpdateScreen();
	}

	/// <summary>
	/// Joins slot texts from left to right. Empty slots add nothing, so a partly filled answer is
	/// shorter than the translation and fails CheckAnswer.
	/// </summary>
	private string GetAnswerString()
	{
		string sAnswer = string.Empty;
		RectTransform rTrans = m_goGridWord.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			sAnswer += Helper.GetChildText(goLetterTile);
		}
		return sAnswer;
	}

	private bool CheckAnswer(string sAnswer)
	{
		bool bCorrect = false;		
		// Ignores case, so the letter case chosen for the tiles does not affect whether an answer
		// is correct.
		if (string.Compare (sAnswer, m_puzzleWord.m_sTranslation, true) == 0) {
			bCorrect = true;
		}
		return bCorrect;
	}
	
	/// <summary>
	/// Returns false as soon as any slot is empty. With no slots it returns true.
	/// </summary>
	private bool AllWordLettersPlaced()
	{
		bool bAllPlaced = true;
		RectTransform rTrans = m_goGridWord.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			if(goLetterTile.GetComponentInChildren <Text>().text.Length == 0){
				bAllPlaced = false;
				break;
			}
		}
		return bAllPlaced;
	}

	private void UpdateScreen()
	{
		// The check button shows only while the word is unsolved and every slot is filled. After
		// checking, OnQuestionButton controls it.
		if (m_bSolved == false) {
			Helper.SetObjectVisible(m_butQuestion, AllWordLettersPlaced ());
		}

		// Once the round is finished, every call draws the finished panel again.
		if (m_bFinished == false) {
			DrawGameScore ();
		} else {
			DrawFinishedScore();
		}
	}

	private void DrawGameScore()
	{
		// update score display
		Helper.SetChildText(m_arrScore[0], (m_puzzle.GetPuzzleNr()+1).ToString() + "/" + m_iNrOfWordsInTest.ToString());
		Helper.SetChildText(m_arrScore[1], m_iCorrectAnswers.ToString());
		Helper.SetChildText(m_arrScore[2], m_iIncorrectAnswers.ToString());
	}

	private void DrawFinishedScore()
	{
		ShowFinishedPanel ();

		int iScore = 0;
		// check not to devide by zero..
		if (m_iCorrectAnswers + m_iIncorrectAnswers > 0) {
			// The percentage is truncated, so 7 correct out of 9 gives 77.
			iScore = (int)(m_iCorrectAnswers * 100.0f / (m_iCorrectAnswers + m_iIncorrectAnswers));
		}

		Helper.SetChildText (m_arrFinishedLabels[0], iScore.ToString () + "%");
		Helper.SetChildText (m_arrFinishedLabels[1], m_iCorrectAnswers.ToString () + " / " + m_listQuestionResult.Count.ToString ());
		Helper.SetChildText (m_arrFinishedLabels[2], m_iIncorrectAnswers.ToString () + " / " + m_listQuestionResult.Count.ToString ());
		
		// Each full 20 percent fills one image: 77 gives 3, 100 gives 5 and 19 gives none.
		int iApesInReward = iScore / 20; // number of ape images in reward cup (of 5)
		for (int i=0; i<m_arrFinishedApes.Length; i++) {
			m_arrFinishedApes[i].overrideSprite = i < iApesInReward ? m_spriteFinishedReward : m_spriteFinishedRewardEmpty;
		}
		ShowRewardsAnimation ();
		if (iScore == 100) {
			ShowFireWorks();
		}
	}

	/// <summary>
	/// Copies the selected source tile's letter into the slot and hides that source tile instead of
	/// destroying it, so MoveFromWordPanelToLettersPanel can show it again. m_goLastClickedTile
	/// must be a source tile.
	/// </summary>
	private void MoveFromLettersPanelToWordPanel(GameObject goTile)
	{
		Helper.SetChildText (goTile, m_goLastClickedTile.GetComponentInChildren<Text> ().text);
		goTile.GetComponentInChildren<Text>().fontSize = 58;
		UpdateWordLetterColors ();
		m_goLastClickedTile.GetComponent<PrefLetterTile>().SetVisible(false);
	}

	/// <summary>
	/// Empties the slot, then shows the first hidden source tile, in grid order, whose letter
	/// matches regardless of case. With duplicate letters, only one tile comes back.
	/// </summary>
	private void MoveFromWordPanelToLettersPanel (GameObject goTile)
	{
		string sLetter = goTile.GetComponentInChildren<Text> ().text;
		Helper.SetChildText (goTile, string.Empty);
		goTile.GetComponentInChildren<Text>().fontSize = 58;
		UpdateWordLetterColors ();
		RectTransform rTrans = m_goGridSource.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			if(string.Compare(goLetterTile.GetComponentInChildren<Text>().text, sLetter, true) == 0 && goLetterTile.GetComponent<PrefLetterTile>().IsVisible() == false)
			{
				goLetterTile.GetComponent<PrefLetterTile>().SetVisible(true);
				break;
			}
		}
	}

	/// <summary>
	/// Colours each slot green or red by comparing it, regardless of case, with the translation
	/// character at the same index.
	/// </summary>
	public void ShowCheckedAnswer(bool bCorrect)
	{
		Helper.ShowBannerAd (true);
		Log.Msg ("is correct: " + bCorrect.ToString ());
		
		RectTransform rTrans = m_goGridWord.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			string sLetterInGrid = goLetterTile.GetComponentInChildren<Text> ().text;		// current letter
			string sLetter = m_puzzleWord.m_sTranslation[i].ToString ();		// correct letter
			if(string.Compare(sLetterInGrid, sLetter, true) == 0){
				SetLetterTileColor(goLetterTile, m_ColorGreen);
			} else {
				SetLetterTileColor(goLetterTile, m_ColorRed);
			}
		}

		// On a wrong answer, the source grid is rebuilt to show the correct word's letters in
		// order, passed through SetLetterCase. m_bSolved keeps those tiles from being used.
		if (bCorrect == false) {
			// letter source should be empty, destroy and fill with wrong guesses..
			ClearGridTiles(m_goGridSource);
			foreach(char chLetter in m_puzzleWord.m_sTranslation)
			{
				goLetterTile = Instantiate (m_PrefabLetterTile);
				goLetterTile.GetComponent<RectTransform>().SetParent(m_goGridSource.transform,false);
				string sLetter = chLetter.ToString();
				sLetter = m_puzzle.SetLetterCase (sLetter, true);
				InitLetterTile(goLetterTile, sLetter, m_ColorBlue, true);
			}
			UpdateGridSizeAndPos(m_goGridSource);
		}
	}

	/// <summary>
	/// Compares direct children by identity. A null tile gives false, which is how
	/// OnWordLetterClick detects that nothing is selected.
	/// </summary>
	private bool GridContainsTile(GameObject goGrid, GameObject goTile)
	{
		bool bRes = false;
		RectTransform rTrans = goGrid.GetComponent<RectTransform> ();
		GameObject goLetterTile = null;
		for(int i=0; i<rTrans.childCount; i++)
		{
			goLetterTile = rTrans.GetChild(i).gameObject;
			if(goLetterTile == goTile) {
				bRes = true;
				break;
			}
		}
		return bRes;
	}

	/// <summary>
	/// Clicking the same tile again is ignored, so its stored colour is not overwritten by the
	/// highlight. Only a source tile gets its old colour back; a highlighted word slot keeps its
	/// colour until UpdateWordLetterColors recolours the grid. Passing null clears the selection.
	/// </summary>
	private void SetLastClicked(GameObject objLastClicked)
	{
		if (m_goLastClickedTile == objLastClicked) {
			return;
		}

		// reset color for old m_goLastClickedTile
		if (m_goLastClickedTile != null && GridContainsTile(m_goGridSource, m_goLastClickedTile)) {
			m_goLastClickedTile.GetComponent<Image> ().color = m_ColorLastClicked;
		}
		
		// set last clicked tiles color to highlighted & store normal color 
		if (objLastClicked != null) {
			m_ColorLastClicked = objLastClicked.GetComponent<Image> ().color;
			objLastClicked.GetComponent<Image> ().color = new Color32 (0xE1, 0xE1, 0x00, 0xFF);
		}
		
		m_goLastClickedTile = objLastClicked;
	}
			
	private void PlayButtonSound()
	{
		if (AppSettings.sound_enabled) {
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
	#endregion

	#region UI handling

	public void OnMessageWordTilePointerDown(GameObject go)
	{
		Log.Msg ("button test received pointer down message from: " + Helper.GetChildText(go));
		OnWordLetterClick (go);
	}

	public void OnMessageSourceTilePointerDown(GameObject go)
	{
		Log.Msg ("button test received pointer down message from: " + Helper.GetChildText(go));
		OnSourceLetterClick (go);
	}

	/// <summary>
	/// Sends a filled slot's letter back to the source grid and clears the selection. Empty slots
	/// only clear it.
	/// </summary>
	public void OnWordLetterDoubleClick(GameObject go)
	{
		if (m_bSolved == true) {
			return;
		}
		
		if(go.GetComponentInChildren<Text>().text.Length > 0) 
		{	// only return if there is something to return to the source grid
			MoveFromWordPanelToLettersPanel(go);
		}
		SetLastClicked(null);
		UpdateScreen();
	}

	public void OnSourceLetterDragStart(GameObject go)
	{	// this happens when letter tile source tile is clicked but drag and dropped
		OnSourceLetterClick (go);
	}

	public void OnSourceLetterClick (GameObject go)
	{
		if (m_bSolved == true) {
			return;
		}
		SetLastClicked (go);
		UpdateScreen();
	}

	/// <summary>
	/// The outcome depends on the previous selection. Clicking the same filled slot again returns
	/// its letter. If a source tile is selected, its letter is placed here after any letter already
	/// here is sent back. If another slot is selected, the two slots swap texts. Otherwise a filled
	/// slot becomes the selection and an empty one clears it.
	/// </summary>
	public void OnWordLetterClick (GameObject goClicked)
	{
		if (m_bSolved == true) {
			return;
		}

		if (goClicked == m_goLastClickedTile && Helper.GetChildText(goClicked).Length > 0) {
			// last clicked letter double clicked, return it to the source grid
			MoveFromWordPanelToLettersPanel(goClicked);
			SetLastClicked(null);
			UpdateScreen();
		} else if(GridContainsTile(m_goGridSource, m_goLastClickedTile)) 
		{	// type 1: last clicked was in squares panel, move to word panel

			// if new cell contains letter shift letter back to source grid
			if(Helper.GetChildText(goClicked).Length > 0) 
			{
				MoveFromWordPanelToLettersPanel(goClicked);
			}
			MoveFromLettersPanelToWordPanel(goClicked);			// move the new letter to this cell
			SetLastClicked (null);
			PlayButtonSound ();
		}
		else if(GridContainsTile(m_goGridWord, m_goLastClickedTile))
		{	// type 2: last clicked was in word panel, move letters between squares
			// The swap also works when one slot is empty, which moves a letter to a new position;
			// for example, "A" in slot 1 and an empty slot 3 become an empty slot 1 and "A" in
			// slot 3.
			string sTemp = goClicked.GetComponentInChildren<Text>().text;
			goClicked.GetComponentInChildren<Text>().text = m_goLastClickedTile.GetComponentInChildren<Text>().text;
			m_goLastClickedTile.GetComponentInChildren<Text>().text = sTemp;
			
			SetLastClicked (null);
			UpdateWordLetterColors();
			PlayButtonSound();
		}

		// type 3: last clicked was window, select the newly clicked window
		else if(goClicked.GetComponentInChildren<Text>().text.Length > 0)
		{
			SetLastClicked (goClicked);
		}
		else {
			SetLastClicked(null);
		}
		UpdateScreen();
	}

	/// <summary>
	/// Locks input, scores the word, shows the verdict image, and records both the player's answer
	/// and the correct word after SetLetterCase.
	/// </summary>
	public void OnQuestionButton()
	{
		PlayButtonSound ();
		m_bSolved = true;
		Helper.SetObjectVisible (m_butQuestion, false);
		Helper.SetObjectVisible (m_butNext, true);
		
		string sAnswer = GetAnswerString ();
		bool bAnswerCorrect = CheckAnswer (sAnswer);
		ShowCheckedAnswer (bAnswerCorrect);
		
		if (bAnswerCorrect) {
			m_goStarParticle.GetComponent<ParticleSystem>().Play ();
			m_iCorrectAnswers++;
			m_bCorrectAnswer = true;
			// A correct answer hides the source grid, and InitializeForPuzzle shows it again for
			// the next word.
			Helper.SetObjectVisible (m_goGridSource, false);
			if (AppSettings.sound_enabled) {
				GetComponent<AudioSource> ().PlayOneShot (m_audioCorrect);
			}
		} else {
			m_iIncorrectAnswers++;
			if (AppSettings.sound_enabled) {
				GetComponent<AudioSource> ().PlayOneShot (m_audioIncorrect);
			}
		}
		
		Helper.SetObjectVisible (m_imageCorrectOrIncorrect.gameObject, true);
		m_imageCorrectOrIncorrect.sprite = bAnswerCorrect ? m_spriteCorrectAnswer:m_spriteIncorrectAnswer;			

		QuestionResult result = new QuestionResult(m_puzzle.SetLetterCase(sAnswer, true), m_puzzle.SetLetterCase(m_puzzleWord.m_sTranslation, true), bAnswerCorrect);
		m_listQuestionResult.Add (result);

		UpdateScreen ();
	}
	
	/// <summary>
	/// On the last word, the first press only sets m_bFinished so that UpdateScreen shows the
	/// finished panel, and the next press leaves the scene. Otherwise it advances one word.
	/// Example: with 10 words, pressing Next on puzzle number 9 finishes the round.
	/// </summary>
	public void OnNextButton()
	{
		PlayButtonSound ();
		
		// leave the scene when game is finished
		if (m_bFinished) {
			LeaveScene();
			return;
		} else if (m_puzzle.GetPuzzleNr () + 1 == m_iNrOfWordsInTest) {
			m_bFinished = true;	// end of the round
		} else {
			LoadNextPuzzle (false);
		}
		
		UpdateScreen ();
	}

	/// <summary>
	/// Reloads this scene with the retry flag set, so Start skips the info dialog.
	/// </summary>
	public void OnRetryClick()
	{
		LeaveScene(true);
	}

	public void OnExitClick()
	{
		LeaveScene();
	}
	#endregion
}
