/*
 * Runs a picture-reading quiz: each round shows one word and a set of images, one of which matches
 * the word, and the player picks an image and then checks the pick. Start builds the WordPuzzle
 * and loads the first word. LoadCurrentPuzzle and LoadNextPuzzle fetch a word plus decoy image
 * names and hand off to InitializeForPuzzle, which places the matching image in a random slot.
 * OnImageClicked, OnQuestionButton and OnNextButton move each round forward through the shared
 * fields m_iClickedImageIndex, m_iCorrectImageIndex and m_bSolved, while the answer counters and
 * m_listQuestionResult build up over the test. Once m_bFinished is set, UpdateScreen switches to
 * the results panel with its percentage, reward images and per-word report.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SceneGameRead : MonoBehaviour 
{
	// Declare variables
	public GameObject		m_goButExit;
	/// <summary>
	/// Particle systems that ShowFireWorks plays together when the test ends at 100 percent.
	/// </summary>
	public GameObject[]		m_arrObjParticleSystems;
	public GameObject		m_goStarParticle;
	public Image			m_imageCorrectOrIncorrect;
	public Sprite			m_spriteCorrectAnswer;
	public Sprite			m_spriteIncorrectAnswer;
	public Sprite			m_spriteImageBackside;
	/// <summary>
	/// Image slots for the answer pictures. An entry's index here is the index used by
	/// m_iCorrectImageIndex, m_iClickedImageIndex and the highlight methods, which colour the Image
	/// on each slot's parent.
	/// </summary>
	public Image[]			m_arrWordImages;
	public GameObject		m_butQuestion;
	public GameObject		m_butNext;
	/// <summary>
	/// Text holders for the running score: [0] is progress as "n/total", [1] is the correct count
	/// and [2] is the incorrect count.
	/// </summary>
	public GameObject[]		m_arrScore;
	/// <summary>
	/// Text holders on the results panel: [0] is the percentage, [1] is correct out of answered and
	/// [2] is incorrect out of answered.
	/// </summary>
	public GameObject[]		m_arrFinishedScore;
	public GameObject		m_labPuzzleWord;
	public GameObject		m_goInfoDialog;
	/// <summary>
	/// One image per reward. DrawFinishedScore fills the first percentage/20 of them, and
	/// ShowRewardsAnimation plays their Animators one after another.
	/// </summary>
	public Image[]			m_arrFinishedApes;
	public GameObject		m_goPanelGame;
	public GameObject		m_goPanelFinished;
	public GameObject		m_goPanelFinishedResult;
	public GameObject		m_gridReport;
	public GameObject		m_PrefabReportItem;
	
	
	public AudioClip		m_audioCorrect;
	public AudioClip		m_audioIncorrect;
	public AudioClip		m_audioButtonClick;
	public AudioClip		m_audioCoins;

	private Sprite			m_spriteFinishedReward;
	private Sprite			m_spriteFinishedRewardEmpty;

	const string			PUZZLE_IMAGES_PATH = "puzzle_images/";

	private Color32			m_ColorGreen = new Color32(51,160,72,255);
	private Color32			m_ColorRed = new Color32(190,32,38,255);
	private Color32			m_ColorYellow = new Color32(230,200,30,255);
	private Color32			m_ColorNone = new Color32(0,0,0,0);
	ParticleSystem			m_ParticleObj;
	
	/// <summary>
	/// Slot that holds the matching picture for the current word; it stays -1 until
	/// InitPuzzleImages picks it.
	/// </summary>
	private int				m_iCorrectImageIndex = -1;
	/// <summary>
	/// Slot the player last selected; -1 means nothing is selected, which keeps the check button
	/// hidden.
	/// </summary>
	private int				m_iClickedImageIndex = -1;
	private bool			m_bCorrectAnswer;
	/// <summary>
	/// Set once the current word has been checked; it blocks further image clicks until the next
	/// word resets it.
	/// </summary>
	private bool			m_bSolved;
	private int				m_iCorrectAnswers;
	private int				m_iIncorrectAnswers;
	/// <summary>
	/// Once this is set, UpdateScreen draws the results panel instead of the running score.
	/// </summary>
	private bool			m_bFinished;

	/// <summary>
	/// Holds per-slot loading flags for the streamed image path; OnImageClicked ignores clicks
	/// while it reports loading.
	/// </summary>
	private LoadingImagesCheck	m_LoadingImageCheck;

	private WordPuzzle		m_puzzle;
	private PuzzleWord		m_puzzleWord;
	private int				m_iNrOfWordsInTest;

	private List<string>	m_listExtraImages;
	private const string	GAME_TYPE_STRING = "GAME_READ";
	private List<GameObject> m_listReportElements;
	/// <summary>
	/// One entry per checked word, in order. These entries become the rows of the finished report
	/// and the denominator on the results panel.
	/// </summary>
	private List<QuestionResult> m_listQuestionResult;

    void Awake()
    {
        // Plays the click sound as the scene comes up, if sound is enabled.
        PlayButtonSound();
    }

    // Use this for initialization
    void Start ()
	{
		m_LoadingImageCheck = new LoadingImagesCheck();

		m_listQuestionResult = new List<QuestionResult>();

		string sThemeName = "theme_jungle";
		
		m_spriteFinishedReward = Resources.Load<Sprite>(sThemeName + "_reward");
		m_spriteFinishedRewardEmpty = Resources.Load<Sprite>(sThemeName + "_reward_empty");
		
		if (m_spriteFinishedReward == null || m_spriteFinishedRewardEmpty == null)
		{
			Debug.LogWarning("Reward sprites not loaded");
		}


		// Numbers practice uses the full MAX_WORD_LENGTH as the length limit, while word practice
		// uses the player's max_letters setting.
		m_puzzle = new WordPuzzle(0, AppSettings.GetLanguageCode(-1), AppSettings.practise_numbers ? AppSettings.MAX_WORD_LENGTH : AppSettings.max_letters, AppSettings.practise_numbers, true, false, AppConfig.IsLimitedVersion());
		// The test never asks more words than the puzzle holds: 8 available words with
		// words_per_test at 10 gives an 8-word test.
		m_iNrOfWordsInTest = Math.Min(m_puzzle.GetNrOfWords(), AppSettings.words_per_test);
		LoadCurrentPuzzle();
		Helper.ShowBannerAd(true);
		Helper.LoadInterstitialAd();
		
		// LeaveScene(true) sets retry_exercise, so a retry goes straight to play without the
		// instructions dialog.
		if (AppSettings.retry_exercise)
		{
			ShowGamePanel();
		}
		else
		{
			ShowInfoDialog();
		}
	}
	
	void OnDestroy()
	{

	}
	
	public void ShowInfoDialog()
	{
		Helper.SetObjectVisible(m_goButExit, false);
		Helper.SetObjectVisible(m_goInfoDialog, true);
		Helper.SetObjectVisible(m_goPanelGame, false);
		Helper.SetObjectVisible(m_goPanelFinished, false);
		Helper.SetObjectVisible(m_goPanelFinishedResult, false);

		string sText = string.Empty;
		sText += AndroidStringsReader.GetString("game_info_select_image", true) + "\n";
		sText += AndroidStringsReader.GetString("game_info_check", true) + "\n";
		sText += AndroidStringsReader.GetString("game_info_next_word", true) + "\n\n";
		sText += AndroidStringsReader.GetString("game_info_start", true);
		
		Helper.SetChildText(m_goInfoDialog, sText, false, false);
	}

	private void ShowGamePanel()
	{
		Helper.SetObjectVisible(m_goButExit, true);
		Helper.SetObjectVisible(m_goPanelGame, true);
		Helper.SetObjectVisible(m_goInfoDialog, false);
		Helper.SetObjectVisible(m_goPanelFinished, false);
		Helper.SetObjectVisible(m_goPanelFinishedResult, false);
	}
	
	private void ShowFinishedPanel()
	{
		Helper.SetObjectVisible(m_goPanelGame, false);
		Helper.SetObjectVisible(m_goInfoDialog, false);
		Helper.SetObjectVisible(m_goPanelFinished, true);
		Helper.SetObjectVisible(m_goPanelFinishedResult, true);

		// Instantiates one report row per recorded result under m_gridReport.
		InitFinishedReport();
	}
	
	private void ShowRewardsAnimation()
	{
		for (int i = 0; i < m_arrFinishedApes.Length; i++)
		{
			// Staggers the reward animations by 0.8 seconds each, so with five images the last one
			// starts 3.2 seconds after the first.
			StartCoroutine(CoroutinePlayRewardAnimation(i, i * 0.8f));
		}
	}
	
	private IEnumerator CoroutinePlayRewardAnimation(int iAnimationIndex, float fDelay)
	{
		yield return new WaitForSeconds(fDelay);

		m_arrFinishedApes[iAnimationIndex].GetComponent<Animator>().Play("Reward");
	}
	
	private void ShowFireWorks()
	{
		foreach (GameObject go in m_arrObjParticleSystems)
		{
			go.GetComponent<ParticleSystem>().Play();
		}
	}

	void InitFinishedReport()
	{
		m_listReportElements = new List<GameObject>();

		int iIndex = 1;
		foreach (QuestionResult q in m_listQuestionResult)
		{
			GameObject goReportItem = GameObject.Instantiate(m_PrefabReportItem);
			m_listReportElements.Add(goReportItem);

			goReportItem.transform.SetParent(m_gridReport.transform, false);
			goReportItem.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			// Rows are numbered from 1 in the order the words were checked.
			goReportItem.GetComponent<PrefReadReportItem>().Initialize(iIndex.ToString(), q);

			iIndex++;
		}

		// Sizes the grid to fit every row as (cell height + vertical spacing) × row count; cells
		// of 80 with spacing 10 and 5 results give a height of 450.
		m_gridReport.GetComponent<RectTransform>().sizeDelta = new Vector2(0,
		                                                        (m_gridReport.GetComponent<GridLayoutGroup>().cellSize.y + m_gridReport.GetComponent<GridLayoutGroup>().spacing.y) * m_listQuestionResult.Count);
	}

	// Update is called once per frame
	void Update ()
	{
		// GetKey is true on every frame the key is held, so this call repeats each frame until the
		// scene change takes effect.
		if (Input.GetKey(KeyCode.Escape))
		{
			Helper.LoadScene("GameSelection");
		}
	}
	
	public void LoadCurrentPuzzle()
	{
		m_puzzleWord = m_puzzle.GetPuzzleWord();
		// Decoy picture names are chosen relative to the current word's translation.
		m_listExtraImages = m_puzzle.GetRandomPictureName(m_puzzleWord.m_sTranslation);

		InitializeForPuzzle();
		UpdateScreen();
	}
	
	public void LoadNextPuzzle(bool bPrevious)
	{
		// On the last word of the test this marks the test finished instead of advancing, and
		// UpdateScreen then shows the results.
		if (m_puzzle.GetPuzzleNr() == m_iNrOfWordsInTest - 1)
		{
			m_bFinished = true;
			Helper.SetObjectVisible(m_butNext, true);
			UpdateScreen();
			return;
		}

		m_puzzleWord = m_puzzle.GetPrevNextPuzzle(bPrevious);

		if (m_listExtraImages != null)
		{
			m_listExtraImages.Clear();
		}
		m_listExtraImages = m_puzzle.GetRandomPictureName(m_puzzleWord.m_sTranslation);
		InitializeForPuzzle();
		UpdateScreen();
	}

	public void InitializeForPuzzle()
	{
		// Resets the per-word state before new images are placed, so the check button stays hidden
		// until a fresh pick.
		m_bSolved = false;
		m_iClickedImageIndex = -1;
		m_iCorrectImageIndex = -1;

		Helper.SetObjectVisible(m_butQuestion, false);
		Helper.SetObjectVisible(m_butNext, false);
		Helper.SetObjectVisible(m_imageCorrectOrIncorrect.gameObject, false);

		InitPuzzleImages();
		ResetSelection();
		// Shows the word in the letter case that SetLetterCase gives with false, which is the same
		// form OnQuestionButton stores in the report.
		Helper.SetChildText(m_labPuzzleWord, m_puzzle.SetLetterCase(m_puzzleWord.m_sTranslation, false), false, false);
		
		UpdateScreen();
	}

	private void InitPuzzleImages()
	{
		System.Random rnd = new System.Random();
		// Picks the matching slot uniformly from 0 to 3, since the upper bound of Next is
		// exclusive.
		m_iCorrectImageIndex = rnd.Next(0, 4);

		int iListIndex = 0;
		Image im;
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			im = m_arrWordImages[i];

			if (i == m_iCorrectImageIndex)
			{
				Helper.LoadCompressedResourceImageToSprite(PUZZLE_IMAGES_PATH + m_puzzleWord.m_sEnglish, im);
			}
			else
			{
				// Every other slot takes the next decoy name in order, so the decoy list needs at
				// least one entry fewer than there are slots.
				Helper.LoadCompressedResourceImageToSprite(PUZZLE_IMAGES_PATH + m_listExtraImages[iListIndex++], im);
			}
		}
	}

	private void InitPuzzleImagesWWW()
	{
		System.Random rnd = new System.Random();
		m_iCorrectImageIndex = rnd.Next(0, 4);

		int iListIndex = 0;
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			string sFileName;

			if (i == m_iCorrectImageIndex)
			{
				sFileName = m_puzzleWord.m_sEnglish + ".jpg";
			}
			else
			{
				sFileName = m_listExtraImages[iListIndex++] + ".jpg";
			}
			// Outside Android the streaming-assets path gets a file URL prefix; on Android the
			// path is used as it stands.
			string sPrefix = (AppConfig.Platform == AppConfig.PF_ANDROID) ? string.Empty : "file://";
			string sPath = System.IO.Path.Combine(sPrefix + Application.streamingAssetsPath, sFileName);
			Debug.Log("image path: " + sPath);

			// Each slot loads in its own coroutine, which flags that slot as loading until its
			// texture arrives.
			StartCoroutine(WWWLoadImage(new WWW(sPath), m_arrWordImages[i], m_LoadingImageCheck, i));
		}
	}
	
	private bool CheckAnswer()
	{
		return (m_iClickedImageIndex == m_iCorrectImageIndex);
	}

	private void UpdateScreen()
	{
		if (!m_bSolved)
		{
			// The check button appears only once an image is selected and only before the word is
			// checked; after checking, OnQuestionButton controls the buttons.
			Helper.SetObjectVisible(m_butQuestion, m_iClickedImageIndex >= 0);
		}

		if (!m_bFinished)
		{
			DrawGameScore();
		}
		else
		{
			DrawFinishedScore();
		}
	}
	
	private void DrawGameScore()
	{
		Helper.ShowBannerAd(true);

		int iPercentage = 0;
		if (m_iCorrectAnswers + m_iIncorrectAnswers > 0)
		{
			iPercentage = (int)(m_iCorrectAnswers * 100f / (m_iCorrectAnswers + m_iIncorrectAnswers));
		}
		// GetPuzzleNr is zero-based, hence the +1: the third word of ten shows as "3/10".
		Helper.SetChildText(m_arrScore[0], (m_puzzle.GetPuzzleNr() + 1).ToString() + "/" + m_iNrOfWordsInTest.ToString(), false, false);
		Helper.SetChildText(m_arrScore[1], m_iCorrectAnswers.ToString(), false, false);
		Helper.SetChildText(m_arrScore[2], m_iIncorrectAnswers.ToString(), false, false);
	}
	
	private void DrawFinishedScore()
	{		
		ShowFinishedPanel();
		
		int iPercentage = 0;
		if (m_iCorrectAnswers + m_iIncorrectAnswers > 0)
		{
			// The percentage is truncated, so 2 right out of 3 gives 66, not 67. With no answers
			// it stays 0, and the division is skipped.
			iPercentage = (int)(m_iCorrectAnswers * 100f / (m_iCorrectAnswers + m_iIncorrectAnswers));
		}
		Helper.SetChildText(m_arrFinishedScore[0], iPercentage.ToString() + "%", false, false);
		Helper.SetChildText(m_arrFinishedScore[1], m_iCorrectAnswers.ToString() + " / " + m_listQuestionResult.Count.ToString(), false, false);
		Helper.SetChildText(m_arrFinishedScore[2], m_iIncorrectAnswers.ToString() + " / " + m_listQuestionResult.Count.ToString(), false, false);
		
		// One reward per full 20 percent: 66 gives 3 filled rewards, 100 gives 5 and 19 gives
		// none.
		int iStarCount = iPercentage / 20;
		for (int i = 0; i < m_arrFinishedApes.Length; i++)
		{
			m_arrFinishedApes[i].overrideSprite = (i < iStarCount) ? m_spriteFinishedReward : m_spriteFinishedRewardEmpty;
		}
		
		ShowRewardsAnimation();
		
		if (iPercentage == 100)
		{
			ShowFireWorks();
		}
	}
	
	private int GetClickedImageIndex(GameObject goImage)
	{
		int iImageIndex = -1;
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			// Matches by GameObject identity and returns -1 when the object is not one of the
			// answer images.
			if (goImage == m_arrWordImages[i].gameObject)
			{
				iImageIndex = i;
				break;
			}
		}
		return iImageIndex;
	}
	
	private int ShowSelectedImage(int iSelectedImage)
	{
		int iImageIndex = -1;
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			if (i == iSelectedImage)
			{
				// Yellow frame on the chosen slot and transparent on all others, so only one
				// selection shows at a time.
				m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorYellow;
			}
			else
			{
				m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorNone;
			}
		}
		return iImageIndex;
	}
	
	private void ShowCorrectImage()
	{
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			// The correct slot turns green whatever was picked. The picked slot turns red only
			// when it differs, so a right answer shows green alone.
			if (i == m_iCorrectImageIndex)
			{
				m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorGreen;
			}
			else if (i == m_iClickedImageIndex)
			{
				m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorRed;
			}
			else
			{
				m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorNone;
			}
		}
	}

	private void ResetSelection()
	{
		for (int i = 0; i < m_arrWordImages.Length; i++)
		{
			m_arrWordImages[i].rectTransform.parent.GetComponent<Image>().color = m_ColorNone;
		}
	}

	public void OnInfoDialogClicked()
	{
		ShowGamePanel();
	}
	
	public void OnNextButton()
	{
		PlayButtonSound();

		if (m_bFinished)
		{
			LeaveScene();
			return;
		}
		else if (m_puzzle.GetPuzzleNr() + 1 == m_iNrOfWordsInTest)
		{
			// On the last word this button ends the test rather than loading another word; a later
			// press, with m_bFinished set, leaves the scene.
			m_bFinished = true;
		}
		else
		{
			LoadNextPuzzle(false);
		}
		
		UpdateScreen();
	}
	
	public void OnImageClicked(int iImageIndex)
	{
		if (m_bSolved)
		{
			return;
		}
		
		// Clicking the already selected image does nothing, so no second click sound plays.
		if (iImageIndex == m_iClickedImageIndex)
		{
			return;
		}

		if (m_LoadingImageCheck.IsImageLoading())
		{
			return;
		}

		PlayButtonSound();
		
		m_iClickedImageIndex = iImageIndex;
		ShowSelectedImage(m_iClickedImageIndex);
		
		UpdateScreen();
	}
	
	public void OnQuestionButton()
	{
		// Set first, so any image click after this point is ignored.
		m_bSolved = true;
		Helper.SetObjectVisible(m_butQuestion, false);
		Helper.SetObjectVisible(m_butNext, true);
		
		bool bCorrectAnswer = CheckAnswer();

		ShowCorrectImage();
		Helper.SetObjectVisible(m_imageCorrectOrIncorrect.gameObject, true);
		m_imageCorrectOrIncorrect.sprite = bCorrectAnswer ? m_spriteCorrectAnswer : m_spriteIncorrectAnswer;
		
		if (bCorrectAnswer)
		{
			m_goStarParticle.GetComponent<ParticleSystem>().Play();
			m_iCorrectAnswers++;
			m_bCorrectAnswer = true;
			if (AppSettings.sound_enabled)
			{
				GetComponent<AudioSource>().PlayOneShot(m_audioCorrect);	
			}
		}
		else
		{
			m_iIncorrectAnswers++;
			if (AppSettings.sound_enabled)
			{
				GetComponent<AudioSource>().PlayOneShot(m_audioIncorrect);	
			}

		}

		// This game leaves the second QuestionResult argument empty; the word is stored in the
		// same letter case shown on screen.
		QuestionResult res = new QuestionResult(m_puzzle.SetLetterCase(m_puzzleWord.m_sTranslation, false), string.Empty, bCorrectAnswer);
		m_listQuestionResult.Add(res);

		UpdateScreen();
	}
	
	public void OnExitClick()
	{
		LeaveScene();
	}
	
	public void OnRetryClick()
	{
		LeaveScene(true);
	}
	
	private void LeaveScene(bool bRetry = false)
	{
		if (AppConfig.MustShowAds())
		{
			// Coins are read before and after the video ad call, and the coin sound plays only in
			// the coins version when the count went up.
			int iCoinsCollectedTmp = AppSettings.coins_collected;
			Helper.ShowVideoAd();
			if (AppConfig.ISCoinsVersion() && AppSettings.coins_collected > iCoinsCollectedTmp)
			{
				if (AppSettings.sound_enabled)
				{
					StartCoroutine("PlayCoinsSound");
				}
			}
		}

		// Stored in AppSettings so that the reloaded GameRead scene can read it in Start.
		AppSettings.retry_exercise = bRetry;
		Helper.LoadScene(bRetry ? "GameRead" : "GameSelection");
	}

	private IEnumerator PlayCoinsSound()
	{
		GetComponent<AudioSource>().PlayOneShot(m_audioCoins);
		// Waits for the clip's length, so the coroutine lasts as long as the sound.
		yield return new WaitForSeconds(m_audioCoins.length); 
	}

	private void PlayButtonSound()
	{
		if (AppSettings.sound_enabled)
		{
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);	
		}
	}
	
	private IEnumerator WWWLoadImage(WWW www, Image image, LoadingImagesCheck loadingImagesCheck, int iIndex)
	{
		// The backside sprite shows while the texture downloads.
		image.sprite = m_spriteImageBackside;
		loadingImagesCheck.arrImageLoading[iIndex] = true;
		
		yield return www;
		
		Helper.SetTextureToImage(www.texture, image);
		DestroyObject(www.texture);
		// Clears this slot's loading flag once its texture is set.
		loadingImagesCheck.arrImageLoading[iIndex] = false;
	}
	
}
