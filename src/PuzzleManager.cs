/*
 * Plain data types for the word games. PuzzleWord holds a word's English key, translation and
 * definite article. QuestionResult holds the given answer, the correct answer and whether they
 * matched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A puzzle word with its translation and definite article.
/// </summary>
public class PuzzleWord
{
    public List<String> m_listLetters = null;
    public String m_sEnglish = null;
    public String m_sTranslation = null;
    public String m_sDefiniteArticle = null;

    /// <summary>
    /// The letter list is not set here and stays null until a caller fills it.
    /// </summary>
    public PuzzleWord(String sEnglish, String sTranslation, String sDefiniteArticle)
    {
        m_sEnglish = sEnglish;
        m_sTranslation = sTranslation;
        m_sDefiniteArticle = sDefiniteArticle;
    }
}

public class QuestionResult
{
    public string sAnswer;
    public string sAnswerCorrect;
    public bool bCorrect;

    public QuestionResult(string sAnswer, string sAnswerCorrect, bool bCorrect)
    {
        this.sAnswer = sAnswer;
        this.sAnswerCorrect = sAnswerCorrect;
        this.bCorrect = bCorrect;
    }
}
