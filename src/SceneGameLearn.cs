/*
 * Drives a learning screen that steps through puzzle words one at a time, showing each word's
 * image and its translation with its article. Start builds a WordPuzzle and loads its current
 * word. The Next and Prev buttons and the arrow keys call LoadNextPuzzle, which asks the puzzle
 * for the adjacent word and rebuilds the display through InitializeForPuzzle. Escape and the exit
 * button both return to GameSelection, and the exit path may show a video ad first.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SceneGameLearn : MonoBehaviour
{
    public Image m_imageBackground;
    public Image m_imageWord;
    public GameObject m_butNext;
    public GameObject m_butPrev;
    public GameObject m_labPuzzleWord;
    public AudioClip m_audioButtonClick;
    public AudioClip m_audioCoins;

    // resources path where are the puzzle images
    const string PUZZLE_IMAGES_PATH = "puzzle_images/";
    bool m_bSolved = false;
    WordPuzzle m_puzzle;
    PuzzleWord m_puzzleWord;
    int m_iNrOfWordsInTest;
    const string GAME_TYPE_STRING = "GAME_LEARN";

    void Awake()
    {
        PlayButtonSound();
    }

	// Use this for initialization
	void Start ()
    {
        // Number practice uses the maximum word length, while other modes use the player's letter
        // limit.
        m_puzzle = new WordPuzzle(0, AppSettings.GetLanguageCode(-1), AppSettings.practise_numbers ? AppSettings.MAX_WORD_LENGTH : AppSettings.max_letters,
            AppSettings.practise_numbers, false, true, AppConfig.IsLimitedVersion());
        // Capped at whichever is smaller, the available words or words per test; 12 available
        // words with 10 per test gives 10.
        m_iNrOfWordsInTest = Math.Min(m_puzzle.GetNrOfWords(), AppSettings.words_per_test);

        // do not show the ad now and wait for words to show first
        LoadCurrentPuzzle();

        Helper.ShowBannerAd(true);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKey(KeyCode.Escape))
        {
            Helper.LoadScene("GameSelection");
        }
        // GetKeyDown fires once per press, so one arrow press moves exactly one word.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            PlayButtonSound();
            LoadNextPuzzle(false);
        }
        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PlayButtonSound();
            LoadNextPuzzle(true);
        }
    }

    public void LoadCurrentPuzzle()
    {
        m_puzzleWord = m_puzzle.GetPuzzleWord();
        InitializeForPuzzle();
    }

    public void LoadNextPuzzle(bool bPrevious)
    {
        m_puzzleWord = m_puzzle.GetPrevNextPuzzle(bPrevious);
        InitializeForPuzzle();
    }

    public void InitializeForPuzzle()
    {
        m_bSolved = false;
        // Images are named by the English word, so every language shares the same image for a
        // word.
        string sImagePath = PUZZLE_IMAGES_PATH + m_puzzleWord.m_sEnglish;

        // remove the previous image
        if (m_imageWord.sprite != null)
        {
            // The old texture is destroyed to free it, and the sprite is cleared so the Image
            // holds no reference to the destroyed texture.
            UnityEngine.Object.Destroy(m_imageWord.sprite.texture);
            m_imageWord.sprite = null;
        }
        // load new one
        Helper.LoadCompressedResourceImageToSprite(sImagePath, m_imageWord);

        // compose the translation with its definite article
        string sWordText;
        // An article of "@", compared without regard to case, marks a word shown without any
        // article.
        if (string.Compare(m_puzzleWord.m_sDefiniteArticle, "@", true) == 0)
        {
            sWordText = m_puzzleWord.m_sTranslation.ToLowerInvariant();
        }
        else if (string.Compare(AppSettings.GetLanguageCode(-1), "fr", true) == 0)
        {
            string sArticle;
            string sGender = string.Empty;
            // French gendered articles are split into article and gender. For example, "l'(f)"
            // with "Eau" gives "l' eau  (f)". Any other article is lowercased and gets an empty
            // gender, which leaves trailing spaces.
            if (string.Compare(m_puzzleWord.m_sDefiniteArticle, "l'(f)", true) == 0)
            {
                sArticle = "l'";
                sGender = "(f)";
            }
            else if (string.Compare(m_puzzleWord.m_sDefiniteArticle, "l'(m)", true) == 0)
            {
                sArticle = "l'";
                sGender = "(m)";
            }
            else if (string.Compare(m_puzzleWord.m_sDefiniteArticle, "les(f)", true) == 0)
            {
                sArticle = "les";
                sGender = "(f)";
            }
            else if (string.Compare(m_puzzleWord.m_sDefiniteArticle, "les(m)", true) == 0)
            {
                sArticle = "les";
                sGender = "(m)";
            }
            else
            {
                sArticle = m_puzzleWord.m_sDefiniteArticle.ToLowerInvariant();
            }
            sWordText = string.Format("{0} {1}  {2}", sArticle, m_puzzleWord.m_sTranslation.ToLowerInvariant(), sGender);
        }
        else
        {
            // nouns keep their capital letter in German
            bool bKeepCase = string.Compare(AppSettings.GetLanguageCode(-1), "de", true) == 0;
            // Other languages show the lowercased article and the translation, and only German
            // keeps the translation's case. For example, "Der" with "Hund" gives "der Hund".
            sWordText = string.Format("{0} {1}", m_puzzleWord.m_sDefiniteArticle.ToLowerInvariant(),
                bKeepCase ? m_puzzleWord.m_sTranslation : m_puzzleWord.m_sTranslation.ToLowerInvariant());
        }
        // The composed text goes through the puzzle's SetLetterCase before it is written into the
        // label's child text.
        Helper.SetChildText(m_labPuzzleWord, m_puzzle.SetLetterCase(sWordText, false), false, false);
    }

    public void OnNextButton()
    {
        PlayButtonSound();
        LoadNextPuzzle(false);
    }

    public void OnPrevButton()
    {
        PlayButtonSound();
        LoadNextPuzzle(true);
    }

    public void OnExitClick()
    {
        LeaveScene();
    }

    void LeaveScene()
    {
        if (AppConfig.MustShowAds())
        {
            // The coin count is read before ShowVideoAd and checked as soon as it returns, so only
            // coins credited during that call trigger the coin sound.
            int coins = AppSettings.coins_collected;
            Helper.ShowVideoAd();
            if (AppConfig.ISCoinsVersion() && AppSettings.coins_collected > coins && AppSettings.sound_enabled)
            {
                // Started by name, so this string must match the PlayCoinsSound method name.
                StartCoroutine("PlayCoinsSound");
            }
        }

        // go back to game selection
        Helper.LoadScene("GameSelection");
    }

    IEnumerator PlayCoinsSound()
    {
        GetComponent<AudioSource>().PlayOneShot(m_audioCoins);
        // The wait only keeps the coroutine alive for the clip's length; PlayOneShot plays on its
        // own.
        yield return new WaitForSeconds(m_audioCoins.length);
    }

    void PlayButtonSound()
    {
        if (AppSettings.sound_enabled)
        {
            // Needs an AudioSource on this object; Awake already calls this, so it is needed from
            // the first frame.
            GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
        }
    }
}
