/*
 * Plays whole rounds of the write, read and learn exercises through the Player by text commands
 * and checks the printed screen. There a grid shows as "GridWord: [a] [b]", and a cell may carry a
 * colour, as in "[green:a]". The word to spell is taken from the name of the shown picture, so
 * Spell can place the right letters by finding source tiles with matching text. Cells builds the
 * grid line an assertion expects. The tuples passed to StartAtMenu set words_per_test, the
 * language or max_letters for that run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExerciseTests : GameTest
{
    /// <summary>
    /// Places the letters of sWord in order, each from a visible source tile into the next slot.
    /// </summary>
    private string Spell(string sWord, int iFirstSlot = 0)
    {
        string sScreen = null;
        for (int i = 0; i < sWord.Length; i++)
        {
            // The grid is looked up again for every letter. Only visible tiles count, so a
            // repeated letter moves on to another tile once a placed tile stops being visible; if
            // no visible tile matches, First throws and the test fails there.
            Transform tSource = Player.Find("GridSource").transform;
            int iTile = Enumerable.Range(0, tSource.childCount).First(j => ScreenPrinter.Visible(tSource.GetChild(j).gameObject)
                && Helper.GetChildText(tSource.GetChild(j).gameObject) == sWord[i].ToString());
            // Each letter takes a press on its source tile, then a press on slot iFirstSlot + i.
            // The screen after the last pair is returned, and null for an empty word.
            sScreen = Do("press GridSource/" + iTile, "press GridWord/" + (iFirstSlot + i));
        }
        return sScreen;
    }

    private static string Cells(string sWord, string sColour = null)
    {
        // For example, Cells("ab", "green") gives "[green:a] [green:b]", and Cells("ab") gives
        // "[a] [b]".
        return string.Join(" ", sWord.Select(c => "[" + (sColour == null ? "" : sColour + ":") + c + "]"));
    }

    [Fact]
    public void WriteRoundWithARightAndAWrongWord()
    {
        StartAtMenu(("words_per_test", 2));
        Assert.Contains("[InfoDialog] \"Tap a letter", Do("click Exercises", "click GameWrite"));
        Do("click InfoDialog");
        // The picture's name is the word to spell, so the round can be answered without knowing
        // the word list.
        string sWord1 = PictureOf("Picture");
        string sScreen = Spell(sWord1);
        Assert.Contains("[Check]", sScreen);
        sScreen = Do("click Check");
        Assert.Contains("GridWord: " + Cells(sWord1, "green"), sScreen);
        Assert.Contains("Right: \"1\"", sScreen);
        Assert.Contains("Result: picture correct", sScreen);

        Do("click Next");
        string sWord2 = PictureOf("Picture");
        // Reversing keeps the same letters in another order, so every needed source tile is there.
        string sWrong = new string(sWord2.Reverse().ToArray());
        Spell(sWrong);
        sScreen = Do("click Check");
        Assert.Contains("Wrong: \"1\"", sScreen);
        // After a wrong check, the source grid is expected to show the right word's letters in
        // order.
        Assert.Contains("GridSource: " + Cells(sWord2), sScreen);
        Assert.Contains("red:", sScreen);

        sScreen = Do("click Next");
        // One right out of two gives 50%; Cup2 shows empty at once, and Cup4 starts its Reward
        // animation only after the 3.3 s wait.
        Assert.Contains("Percent: \"50%\"", sScreen);
        Assert.Contains("RightCount: \"1 / 2\"", sScreen);
        Assert.Contains("WrongCount: \"1 / 2\"", sScreen);
        Assert.Contains("Cup2: picture theme_jungle_reward_empty\n", sScreen);
        Assert.Contains("Report: [green:" + sWord1 + "] [red:" + sWrong + " green:" + sWord2 + "]", sScreen);
        Assert.Contains("Cup0: picture theme_jungle_reward (animation Reward)", sScreen);
        Assert.Contains("Cup4: picture theme_jungle_reward_empty (animation Reward)", Do("wait 3.3"));
        Assert.Contains("== GameSelection ==", Do("click Exit"));
    }

    [Fact]
    public void WriteTilesReturnSwapAndCheckWaitsForAFullWord()
    {
        StartAtMenu(("words_per_test", 1));
        Do("click Exercises", "click GameWrite", "click InfoDialog");
        string sWord = PictureOf("Picture");
        // Everything but the last letter is placed, and Check stays hidden until every slot is
        // filled.
        Assert.DoesNotContain("[Check]", Spell(sWord.Substring(0, sWord.Length - 1)));
        // Pressing slot 0 twice empties it, sending its letter back to the source. Pressing a
        // filled slot and then another slot moves the letter there, as the next two asserts show.
        string sScreen = Do("press GridWord/0", "press GridWord/0");
        Assert.StartsWith("GridWord: [_] [" + sWord[1] + "]", sScreen.Split('\n').First(s => s.StartsWith("GridWord")));
        Assert.Contains("GridWord: [" + sWord[1] + "] [_]", Do("press GridWord/1", "press GridWord/0"));
        Assert.Contains("GridWord: [_] [" + sWord[1] + "]", Do("press GridWord/0", "press GridWord/1"));
        // The first letter goes back into slot 0 and the last into the last slot, which completes
        // the word and brings Check.
        Spell(sWord.Substring(0, 1));
        Assert.Contains("[Check]", Spell(sWord.Substring(sWord.Length - 1), sWord.Length - 1));

        Assert.Contains("Percent: \"100%\"", Do("click Check", "click Next"));
        Assert.Contains("Fireworks0: (playing)", m_player.Screen());
        // Retry restarts the round without the InfoDialog, back at word 1 of 1.
        sScreen = Do("click Retry");
        Assert.DoesNotContain("InfoDialog", sScreen);
        Assert.Contains("WordNr: \"1/1\"", sScreen);
    }

    [Fact]
    public void ReadRoundWithARightAndAWrongChoice()
    {
        StartAtMenu(("words_per_test", 2));
        Do("click Exercises", "click GameRead");
        string sScreen = Do("click InfoDialog");
        Assert.DoesNotContain("[Check]", sScreen);
        // Of the four pictures, the right one is the one whose image name equals the shown word.
        int iRight = Enumerable.Range(0, 4).First(i => PictureOf("Picture" + i + "/Image") == TextOf("Word"));
        // Choosing a wrong picture and then the right one leaves only the last choice selected,
        // shown in yellow.
        Assert.Contains("[Picture" + iRight + "] yellow", Do("click Picture" + ((iRight + 1) % 4), "click Picture" + iRight));
        sScreen = Do("click Check");
        Assert.Contains("[Picture" + iRight + "] green", sScreen);
        Assert.Contains("Right: \"1\"", sScreen);
        // After Check, clicking another picture leaves the screen unchanged.
        Assert.Equal(sScreen, Do("click Picture" + ((iRight + 1) % 4)));
        string sWord1 = TextOf("Word");

        Do("click Next");
        iRight = Enumerable.Range(0, 4).First(i => PictureOf("Picture" + i + "/Image") == TextOf("Word"));
        // Adding 2 modulo 4 never lands on iRight: for example 3 gives 1, and 1 gives 3.
        int iWrong = (iRight + 2) % 4;
        sScreen = Do("click Picture0 " + iWrong, "click Check");
        Assert.Contains("[Picture" + iWrong + "] red", sScreen);
        Assert.Contains("[Picture" + iRight + "] green", sScreen);
        string sWord2 = TextOf("Word");

        sScreen = Do("click Next");
        Assert.Contains("Percent: \"50%\"", sScreen);
        Assert.Contains("Report: [green:" + sWord1 + "] [red:" + sWord2 + "]", sScreen);
        Assert.DoesNotContain("InfoDialog", Do("click Retry"));
        Assert.Contains("== GameSelection ==", Do("click Exit"));
    }

    [Fact]
    public void LearnStepsBothWaysWithArticles()
    {
        StartAtMenu(("selected_language_code", "de"));
        // German entries carry their article. Next and RightArrow step forward, Prev and LeftArrow
        // step back, and Prev from the first word wraps round to "die Schere".
        Assert.Contains("Word: \"die Katze\"", Do("click Exercises", "click GameLearn"));
        Assert.Contains("Picture: picture cat", m_player.Screen());
        Assert.Contains("Word: \"der Hund\"", Do("click Next"));
        Assert.Contains("Word: \"die Sonne\"", Do("key RightArrow"));
        Assert.Contains("Word: \"der Hund\"", Do("key LeftArrow"));
        Assert.Contains("Word: \"die Katze\"", Do("click Prev"));
        Assert.Contains("Word: \"die Schere\"", Do("click Prev"));
        Assert.Contains("== GameSelection ==", Do("click Exit"));

        StartAtMenu(("selected_language_code", "fr"), ("max_letters", 8));
        // With French and max_letters 8, a word is printed with trailing spaces, and a gender mark
        // follows it where the article is l' or les; twelve steps back collect enough of the list
        // to check these.
        Assert.Contains("Word: \"le chat  \"", Do("click Exercises", "click GameLearn"));
        List<string> listWords = new List<string>();
        for (int i = 0; i < 12; i++) listWords.Add(Do("key LeftArrow"));
        string sWords = string.Concat(listWords);
        Assert.Contains("Word: \"l' eau  (f)\"", sWords);
        Assert.Contains("Word: \"l' éléphant  (m)\"", sWords);
        Assert.Contains("Word: \"les lunettes  (f)\"", sWords);
        Assert.Contains("Word: \"les ciseaux  (m)\"", sWords);
    }
}
