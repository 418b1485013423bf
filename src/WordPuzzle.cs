/*
 * Loads one language's word list from a Unity text resource, filters it, and hands out puzzle
 * words one at a time, each with a scrambled set of letter tiles. The constructor stores its
 * settings and then runs InitPuzzle, which parses the resource, filters the entries by kind and by
 * length, and can shuffle the result. A wrap-around index walks the list through GetPuzzleWord,
 * GetPrevNextPuzzle and GetNextPuzzleNr. When AppSettings.extra_letters is set, the tiles are
 * padded with characters drawn from a pool built from all loaded translations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class WordPuzzle
{
    /// <summary>
    /// Fields are set before InitPuzzle runs because it reads them. An empty word list leaves
    /// m_iNrOfWords at 0.
    /// </summary>
    public WordPuzzle(int iWordNr, string sLanguageCode, int iMaxLetters, bool bOnlyNumbers, bool bShuffle, bool bUseGenericWords, bool bTrial)
    {
        m_iWordNr = iWordNr;
        m_sLanguageCode = sLanguageCode;
        m_iMaxLetters = iMaxLetters;
        m_bShuffle = bShuffle;
        m_bTrial = bTrial;
        m_bUseGenericWords = bUseGenericWords;
        m_bOnlyNumbers = bOnlyNumbers;

        m_Random = new System.Random();

        InitPuzzle();
        if (null != m_puzzleWordsList)
        {
            m_iNrOfWords = m_puzzleWordsList.Count;
        }

        // Out-of-range start index falls back to the first word, e.g. index 10 with 8 words
        // becomes 0.
        if (m_iWordNr > m_iNrOfWords - 1)
        {
            m_iWordNr = 0;
        }
    }

    private void InitPuzzle()
    {
        List<PuzzleWord> puzzleWordsList = new List<PuzzleWord>();
        m_puzzleWordsList = new List<PuzzleWord>();
        // Builds e.g. "puzzle_data/puzzlewords_de", or "puzzle_data/puzzlewords_de_trial" in trial
        // mode, loaded through Resources without a file extension.
        string sBasePath = BASE_PATH + BASE_FILE + m_sLanguageCode;
        if (m_bTrial == true)
        {
            sBasePath += BASE_TRIAL;
        }

        Log.Msg("Path: " + sBasePath);

        var reader = new StringReader(Resources.Load<TextAsset>(sBasePath).text);

        string sLine;
        int iTotal = 0;
        int iGood = 0;
        // Set only in the free version: lines between a "//$$" line and a "$$//" line are skipped,
        // so the full version loads those words too.
        bool bInCommentBlock = false;
        while (null != (sLine = reader.ReadLine()))
        {
            if (true == sLine.StartsWith("//$$") && true == m_bIsFreeVersion)
            {
                bInCommentBlock = true;
            }
            else if (true == sLine.StartsWith("$$//") && true == m_bIsFreeVersion)
            {
                bInCommentBlock = false;
            }

            // Any line starting with "//" is a comment, in every version.
            if (false == sLine.StartsWith("//") && false == bInCommentBlock)
            {
                // Entries are three '='-separated fields passed in PuzzleWord order: English key,
                // translation, definite article. Lines with any other field count are skipped.
                string[] arrFields = sLine.Split('=');

                if (arrFields.Length == 3)
                {
                    // "*" marks a generic word and is stripped before storing. The "number_" test
                    // runs before the strip, so "*number_x" does not count as a number.
                    bool bIsGenericWord = arrFields[0].StartsWith("*");
                    bool bIsNumber = arrFields[0].StartsWith("number_");

                    if (true == bIsGenericWord)
                    {
                        arrFields[0] = arrFields[0].Substring(1);
                    }

                    // Numbers-only mode keeps only "number_" entries, whatever their generic flag.
                    // Otherwise numbers are excluded, and generic words are kept only when
                    // m_bUseGenericWords is set.
                    if (true == m_bOnlyNumbers)
                    {
                        if (true == bIsNumber)
                        {
                            puzzleWordsList.Add(new PuzzleWord(arrFields[0], arrFields[1], arrFields[2]));
                            iGood++;
                        }
                    }
                    else if ((true == bIsGenericWord && m_bUseGenericWords == true) || false == bIsGenericWord)
                    {
                        if (false == bIsNumber)
                        {
                            puzzleWordsList.Add(new PuzzleWord(arrFields[0], arrFields[1], arrFields[2]));
                            iGood++;
                        }
                    }
                    iTotal++;
                }

            }
        }

        // Second pass filters on translation length, counting spaces and hyphens; a limit of 0
        // means no limit. With a limit of 5, "chien" is kept and "cheval" is dropped.
        for (int i = 0; i < puzzleWordsList.Count; i++)
        {
            PuzzleWord puzzleWord = puzzleWordsList[i];
            int iLen = puzzleWord.m_sTranslation.Length;
            if (iLen <= m_iMaxLetters || 0 == m_iMaxLetters)
            {
                m_puzzleWordsList.Add(new PuzzleWord(puzzleWord.m_sEnglish,
                                                     puzzleWord.m_sTranslation,
                                                     puzzleWord.m_sDefiniteArticle));
            }
        }

        reader.Close();

        // Built after filtering, so the pool holds only characters of words that can appear.
        if (true == AppSettings.extra_letters)
        {
            InitLetterList();
            Log.Msg("SelnoRia - Spelling: after init letters");
        }

        // Shuffling changes which word each index refers to.
        if (true == m_bShuffle)
        {
            Helper.Shuffle<PuzzleWord>(m_puzzleWordsList);
        }

        Log.Msg("Number of words loaded: " + m_puzzleWordsList.Count);
    }

    /// <summary>
    /// Picks a random character from a random translation. Hyphens and spaces are removed first
    /// unless that would leave nothing, e.g. "-" stays "-".
    /// </summary>
    private string GetRandomExtraLetter()
    {
        string sLetter;

        int iWord = m_Random.Next(0, m_iNrOfWords);
        string sTranslation = m_puzzleWordsList[iWord].m_sTranslation;
        string sStripped = sTranslation.Replace("-", string.Empty);
        sStripped = sStripped.Replace(" ", string.Empty);
        if (sStripped.Length > 0)
        {
            sTranslation = sStripped;
        }
        int iLetter = m_Random.Next(0, sTranslation.Length);
        sLetter = sTranslation[iLetter].ToString();

        return sLetter;
    }

    /// <summary>
    /// Distinct characters from all translations, in their stored case; the HashSet drops
    /// duplicates and the list follows its enumeration order.
    /// </summary>
    private void InitLetterList()
    {
        char cLetter;

        HashSet<char> charHash = new HashSet<char>();

        foreach (PuzzleWord puzzleWord in m_puzzleWordsList)
        {
            for (int i = 0; i < puzzleWord.m_sTranslation.Length; i++)
            {
                cLetter = puzzleWord.m_sTranslation[i];
                charHash.Add(cLetter);
            }
        }

        m_letterList = new List<string>();
        foreach (char cLetters in charHash)
        {
            m_letterList.Add(cLetters.ToString());
        }
    }

    public PuzzleWord GetPuzzleWord()
    {
        m_PuzzleWord = GetPuzzleWord(m_iWordNr);
        return m_PuzzleWord;
    }

    /// <summary>
    /// Wraps at both ends: with 5 words, previous from 0 gives 4 and next from 4 gives 0.
    /// </summary>
    public PuzzleWord GetPrevNextPuzzle(bool bPrevious)
    {
        if (true == bPrevious)
        {
            m_iWordNr--;
            if (m_iWordNr < 0)
            {
                m_iWordNr = m_iNrOfWords - 1;
            }
        }
        else
        {
            m_iWordNr++;
            if (m_iWordNr > m_iNrOfWords - 1)
            {
                m_iWordNr = 0;
            }
        }

        return GetPuzzleWord(m_iWordNr);
    }

    /// <summary>
    /// Returns the index the next step would reach, without moving the current index.
    /// </summary>
    public int GetNextPuzzleNr()
    {
        int iWord = m_iWordNr + 1;
        if (iWord > m_iNrOfWords - 1)
        {
            iWord = 0;
        }

        return iWord;
    }

    public int GetNrOfWords()
    {
        if (m_puzzleWordsList != null)
        {
            return m_puzzleWordsList.Count;
        }
        else
        {
            return 0;
        }
    }

    public int GetPuzzleNr()
    {
        return m_iWordNr;
    }

    /// <summary>
    /// Returns up to three English names of other words, skipping those whose translation matches
    /// ignoring case, and fewer when the list is shorter. It works on a copy, so the shuffle leaves
    /// m_puzzleWordsList in order.
    /// </summary>
    public List<string> GetRandomPictureName(string sPuzzleWordTrans)
    {
        List<string> pictureNames = new List<string>();

        //remove from the list
        List<PuzzleWord> randomPuzzleWordList = new List<PuzzleWord>();

        for (int i = 0; i < m_puzzleWordsList.Count; i++)
        {
            PuzzleWord puzzleWord = m_puzzleWordsList[i];
            if (string.Compare(puzzleWord.m_sTranslation, sPuzzleWordTrans, true) != 0)
            {
                randomPuzzleWordList.Add(new PuzzleWord(puzzleWord.m_sEnglish,
                                                        puzzleWord.m_sTranslation,
                                                        puzzleWord.m_sDefiniteArticle));
            }
        }
        Helper.Shuffle<PuzzleWord>(randomPuzzleWordList);

        int iNr = 3;
        if (randomPuzzleWordList.Count < 3)
        {
            iNr = randomPuzzleWordList.Count;
        }
        for (int i = 0; i < iNr; i++)
        {
            pictureNames.Add(randomPuzzleWordList[i].m_sEnglish);
        }

        return pictureNames;
    }

    private PuzzleWord GetPuzzleWord(int iWordNr)
    {
        string sTranslation = string.Empty;
        string sDefiniteArticle = string.Empty;
        List<string> letterArray = new List<string>();

        PuzzleWord puzzleWord = m_puzzleWordsList[iWordNr];
        m_sPuzzleWord = puzzleWord.m_sEnglish;
        sTranslation = puzzleWord.m_sTranslation;
        sDefiniteArticle = puzzleWord.m_sDefiniteArticle;

        int iLen = sTranslation.Length;
        // Tile count equals the translation length unless extra letters are on. Then numbers mode
        // uses MAX_WORD_LENGTH, and other modes use one and a half times max_letters, rounded down
        // and capped; e.g. max_letters 7 gives 7 + 3 = 10.
        int iShuffleNr = iLen;

        if (true == AppSettings.extra_letters)
        {
            if (true == this.m_bOnlyNumbers)
            {
                iShuffleNr = AppSettings.MAX_WORD_LENGTH;
            }
            else
            {
                iShuffleNr = AppSettings.max_letters + (AppSettings.max_letters / 2);
                if (iShuffleNr > AppSettings.MAX_WORD_LENGTH)
                {
                    iShuffleNr = AppSettings.MAX_WORD_LENGTH;
                }
            }
        }

        // Shuffled positions: a position below the translation length takes that letter of the
        // translation, and any higher position takes a pool letter.
        List<int> shuffleArray = new List<int>();
        for (int i = 0; i < iShuffleNr; i++)
        {
            shuffleArray.Add(i);
        }

        Helper.Shuffle<int>(shuffleArray);

        // Reshuffles until the first tile differs from the word's first letter. The guard skips
        // one-letter words and two-letter words made of the same letter twice.
        if (false == AppSettings.extra_letters)
        {
            if (shuffleArray.Count > 2 || (sTranslation.Length == 2 && sTranslation[0] != sTranslation[1]))
            {
                while (sTranslation[shuffleArray[0]] == sTranslation[0])
                {
                    Helper.Shuffle<int>(shuffleArray);
                }
            }
        }

        for (int i = 0; i < iShuffleNr; i++)
        {
            string sLetter;
            int ishuffle = shuffleArray[i];
            if (ishuffle < iLen)
            {
                sLetter = sTranslation[ishuffle].ToString();
            }
            else
            {
                // Each extra tile reshuffles the pool and takes its first entry.
                Helper.Shuffle<string>(m_letterList);
                sLetter = m_letterList[0];
            }
            sLetter = SetLetterCase(sLetter, true);
            letterArray.Add(sLetter);
        }

        return new PuzzleWord(m_sPuzzleWord, sTranslation, sDefiniteArticle)
        {
            m_listLetters = letterArray
        };
    }

    /// <summary>
    /// For German, letters are uppercased only when bWriteGame is true and are otherwise returned
    /// unchanged. For other languages, use_uppercase_letters chooses upper or lower case, and
    /// bWriteGame is ignored.
    /// </summary>
    public string SetLetterCase(string sLetter, bool bWriteGame)
    {
        string sNewLetter = sLetter;
        bool de = string.Compare(AppSettings.GetLanguageCode(-1), "de", true) == 0;
        if (de == true)        //German language
        {
            if (bWriteGame == true)
            {
                sNewLetter = sLetter.ToUpperInvariant();
            }
        }
        else if (true == AppSettings.use_uppercase_letters)
        {
            sNewLetter = sLetter.ToUpperInvariant();
        }
        else
        {
            sNewLetter = sLetter.ToLowerInvariant();
        }

        return sNewLetter;
    }

    static string BASE_TRIAL = "_trial";
    static string BASE_FILE = "puzzlewords_";
    static string BASE_PATH = "puzzle_data/";
    string sAssetsPath;
    private PuzzleWord m_PuzzleWord;
    /// <summary>
    /// Current position in m_puzzleWordsList, kept in range by the wrap-around logic.
    /// </summary>
    private int m_iWordNr = 0;
    /// <summary>
    /// Set once in the constructor and used as the wrap bound for navigation.
    /// </summary>
    private int m_iNrOfWords = 0;
    private string m_sLanguageCode;
    private List<PuzzleWord> m_puzzleWordsList;
    /// <summary>
    /// Built only when AppSettings.extra_letters is set during InitPuzzle.
    /// </summary>
    private List<string> m_letterList;
    private int m_iMaxLetters = 0;
    private bool m_bShuffle = false;
    private bool m_bTrial = false;
    private int m_iResolution = 0;
    private bool m_bUseGenericWords = false;
    private bool m_bOnlyNumbers = false;
    private string m_sPuzzleWord; // english
    private System.Random m_Random;
    /// <summary>
    /// Field initializers run before the constructor body, so InitPuzzle already sees this value.
    /// </summary>
    private bool m_bIsFreeVersion = !AppConfig.IsFullVersion();
}
