/*
 * Builds WordPuzzle objects directly, without a scene, and reads a word list by taking the current
 * PuzzleWord and stepping with GetPrevNextPuzzle(false) until GetNrOfWords words are collected.
 * English turns such a list into the English keys. The tests use these to check which words a
 * language, length limit, numbers flag, generic flag, trial flag or release type lets in. Other
 * tests look at the letter tiles and at SetLetterCase.
 */
using System.Collections.Generic;
using System.Linq;
using PygmyMonkey.AdvancedBuilder;
using UnityEngine;
using Xunit;

public class WordPuzzleTests : GameTest
{
    public WordPuzzleTests()
    {
        // Saves the prefs and reloads AppSettings, then turns extra letters and uppercase off, so
        // each puzzle starts with plain tiles unless a test switches these on.
        PlayerPrefs.Save();
        AppSettings.Load();
        AppSettings.extra_letters = false;
        AppSettings.use_uppercase_letters = false;
    }

    private static List<PuzzleWord> Words(WordPuzzle puzzle)
    {
        List<PuzzleWord> list = new List<PuzzleWord> { puzzle.GetPuzzleWord() };
        for (int i = 1; i < puzzle.GetNrOfWords(); i++) list.Add(puzzle.GetPrevNextPuzzle(false));
        return list;
    }

    private static List<string> English(string sLanguage, int iMaxLetters = 0, bool bNumbers = false, bool bGeneric = true, bool bTrial = false)
    {
        return Words(new WordPuzzle(0, sLanguage, iMaxLetters, bNumbers, false, bGeneric, bTrial)).Select(w => w.m_sEnglish).ToList();
    }

    [Fact]
    public void TrialListIsSmallerAndFullWordsNeedAFullBuild()
    {
        Assert.Contains("bus", English("en"));
        // "bus" is in the free list but not in the trial list; "crocodile" only appears once the
        // release type is full.
        Assert.DoesNotContain("bus", English("en", bTrial: true));
        Assert.DoesNotContain("crocodile", English("en"));
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_FULL;
        Assert.Contains("crocodile", English("en"));
    }

    [Fact]
    public void NumbersGenericWordsAndLengthLimit()
    {
        Assert.All(English("de", bNumbers: true), s => Assert.StartsWith("number_", s));
        Assert.True(English("de", bNumbers: true).Count >= 4);
        Assert.DoesNotContain(English("de"), s => s.StartsWith("number_"));
        Assert.Contains("water", English("fr"));
        Assert.DoesNotContain("water", English("fr", bGeneric: false));
        // With a limit of 4, every Hungarian translation is expected to have at most 4 letters,
        // while a limit of 12 lets "refrigerator" in.
        Assert.All(Words(new WordPuzzle(0, "hu", 4, false, true, false, true)), w => Assert.True(w.m_sTranslation.Length <= 4));
        Assert.Contains("refrigerator", English("hu", 12));
        Assert.True(English("es", 4, bGeneric: false, bTrial: true).Count >= 4);
    }

    [Fact]
    public void TilesHoldTheWordsLettersWithDecoysWhenAsked()
    {
        foreach (PuzzleWord word in Words(new WordPuzzle(0, "en", 6, false, true, true, false)))
        {
            // Sorting both sides shows the tiles hold exactly the word's letters. The first tile
            // never being the first letter shows the tiles are not given in word order.
            Assert.Equal(word.m_sTranslation.OrderBy(c => c), string.Concat(word.m_listLetters).OrderBy(c => c));
            Assert.NotEqual(word.m_sTranslation[0].ToString(), word.m_listLetters[0]);
        }
        AppSettings.extra_letters = true;
        AppSettings.max_letters = 6;
        PuzzleWord wordDecoys = new WordPuzzle(0, "en", 6, false, true, true, false).GetPuzzleWord();
        // With extra letters on and max_letters 6, a word gets 9 tiles, and every letter of the
        // word is among them.
        Assert.Equal(9, wordDecoys.m_listLetters.Count);
        foreach (char c in wordDecoys.m_sTranslation) Assert.Contains(c.ToString(), wordDecoys.m_listLetters);
    }

    [Fact]
    public void LetterCaseFollowsLanguageAndSetting()
    {
        WordPuzzle puzzle = new WordPuzzle(0, "en", 0, false, false, true, false);
        // For English with uppercase off, true gives "hund". With uppercase on, false gives
        // "HUND". For German with uppercase on, true gives "HUND", while false keeps "Hund".
        Assert.Equal("hund", puzzle.SetLetterCase("Hund", true));
        AppSettings.use_uppercase_letters = true;
        Assert.Equal("HUND", puzzle.SetLetterCase("Hund", false));
        AppSettings.selected_language_code = "de";
        Assert.Equal("HUND", puzzle.SetLetterCase("Hund", true));
        Assert.Equal("Hund", puzzle.SetLetterCase("Hund", false));
    }
}
