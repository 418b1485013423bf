/*
 * Drives the GameSelection screen and the settings, buy and information screens reached from the
 * menu. Button states are read from printed lines such as "[Sound] picture sound_on". Persistence
 * is checked by creating a new Player on the same data directory, starting at Startup, waiting 2.5
 * s for the menu and reading the same buttons again. Release type and language are set before
 * StartAtMenu when the first screen must show them, and between steps when only later screens
 * should.
 */
using PygmyMonkey.AdvancedBuilder;
using Xunit;

public class SelectionTests : GameTest
{
    [Fact]
    public void TogglesAndWordLengthAreShownAndKept()
    {
        StartAtMenu();
        string sScreen = Do("click Exercises");
        Assert.Contains("[Sound] picture sound_on", sScreen);
        Assert.Contains("[WordLength] \"Word length: 2-6\"", sScreen);
        Assert.DoesNotContain("TrialInfo", sScreen);
        Assert.Contains("[Sound] picture sound_off", Do("click Sound"));
        Assert.Contains("[ExtraLetters] \"Extra letters: on\"", Do("click ExtraLetters"));
        // Three clicks take the word length from 2-6 to 2-12, and one more wraps it round to 2-4.
        Assert.Contains("\"Word length: 2-12\"", Do("click WordLength", "click WordLength", "click WordLength"));
        Assert.Contains("\"Word length: 2-4\"", Do("click WordLength"));
        sScreen = Do("click PractiseWords");
        Assert.Contains("[PractiseWords] \"Practise numbers\"", sScreen);
        // Once numbers are practised, the word-length button is gone.
        Assert.DoesNotContain("WordLength", sScreen);

        // The second argument is false, as in the other restarts, and the run starts at Startup,
        // where the wait below brings the menu back.
        m_player = new Player(m_sDataDir, false, "Startup");
        sScreen = Do("wait 2.5", "click Exercises");
        Assert.Contains("[Sound] picture sound_off", sScreen);
        Assert.Contains("\"Extra letters: on\"", sScreen);
        Assert.Contains("\"Practise numbers\"", sScreen);
        Assert.Contains("== GameWrite ==", Do("click GameWrite"));
        // Escape leads back from each game to the selection screen.
        Assert.Contains("== GameSelection ==", Do("key Escape"));
        Assert.Contains("== GameRead ==", Do("click GameRead"));
        Assert.Contains("== GameSelection ==", Do("key Escape"));
        Assert.Contains("== GameLearn ==", Do("click GameLearn"));
    }

    [Fact]
    public void BuyOpensTheFullPackageThroughTheChildLockInADevBuild()
    {
        StartAtMenu();
        // In the default build, Buy opens the full package's market link at once.
        Assert.Contains("> link opened: market://details?id=com.daltetec.goo.spelling.en.v2.full", Do("click Exercises", "click Buy"));

        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_DEV;
        Assert.DoesNotContain("link opened", Do("click Exit", "click Exercises", "click Buy"));
        // In a Dev build, the link opens only after ChildLock has been held for more than 3 s, and
        // the lock is gone afterwards.
        string sScreen = Do("press ChildLock", "wait 3.1");
        Assert.Contains("> link opened: market://details?id=com.daltetec.goo.spelling.en.v2.full", sScreen);
        Assert.DoesNotContain("ChildLock", sScreen);
    }

    [Fact]
    public void TrialBuildShowsTheTrialInfoAndFrenchSwapsTheButtons()
    {
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_TRIAL;
        StartAtMenu(("selected_language_code", "fr"));
        string sScreen = Do("click Exercises");
        Assert.Contains("TrialInfo: \"Gratuite: 50 mots   Complète: 250+ mots\"", sScreen);
        Assert.DoesNotContain("PractiseWords", sScreen);
        // French puts ExtraLetters above WordLength on the screen, and in the trial build one
        // click on word length gives 2-8.
        Assert.True(sScreen.IndexOf("[ExtraLetters]") < sScreen.IndexOf("[WordLength]"));
        Assert.Contains("[ExtraLetters] \"Lettres en plus: oui\"", Do("click ExtraLetters"));
        Assert.Contains("[WordLength] \"Longueur: 2-8\"", Do("click WordLength"));
        m_player = new Player(m_sDataDir, false, "Startup");
        Assert.Contains("[ExtraLetters] \"Lettres en plus: oui\"", Do("wait 2.5", "click Exercises"));
    }

    [Fact]
    public void SettingsReachTheGames()
    {
        StartAtMenu(("words_per_test", 10));
        Assert.Contains("[Uppercase] picture toggle_off \"Uppercase letters: off\"", Do("click Exercises", "click Settings"));
        Assert.Contains("[Uppercase] picture toggle_on \"Uppercase letters: on\"", Do("click Uppercase"));
        // One click takes words per test from the 10 given at start to 15, which the next game
        // shows as "1/15".
        Assert.Contains("[WordsPerTest] \"Words per test: 15\"", Do("click WordsPerTest"));
        Assert.Contains("== GameSelection ==", Do("key Escape"));
        string sScreen = Do("click GameRead", "click InfoDialog");
        Assert.Contains("WordNr: \"1/15\"", sScreen);
        // With uppercase on, the shown word equals its invariant upper-case form.
        Assert.Equal(TextOf("Word").ToUpperInvariant(), TextOf("Word"));
        Assert.Contains("== SettingsGeneral ==", Do("click Exit", "click Settings"));
        Assert.Contains("== GameSelection ==", Do("click Exit"));
    }

    [Fact]
    public void InformationAndLicence()
    {
        StartAtMenu();
        string sScreen = Do("click Information");
        // The build the tests start with reports FREE on Android through GooglePlay, shows ads and
        // hides the development info.
        Assert.Contains("Build type: FREE\n", sScreen);
        Assert.Contains("Platform: Android\n", sScreen);
        Assert.Contains("Distribution platform: GooglePlay\n", sScreen);
        Assert.Contains("Version: 2.0\n", sScreen);
        Assert.Contains("Bundle ID: com.daltetec.goo.spelling.en.v2.free\n", sScreen);
        Assert.Contains("Show ads: yes", sScreen);
        Assert.DoesNotContain("Extra Development Info", sScreen);
        Assert.Contains("> link opened: http://www.fuzzimo.com", Do("click Fuzzimo"));
        Assert.Contains("== InfoApacheLicense ==", Do("click Licence"));
        Assert.Contains("== Information ==", Do("key Escape"));
        Assert.Contains("== InfoApacheLicense ==", Do("click Licence"));
        Assert.Contains("== Information ==", Do("click Exit"));
        Assert.Contains("== MenuMain ==", Do("key Escape"));

        // The release type is changed while the menu is open, so only the next Information screen
        // shows the Dev fields.
        AppParameters.Get.releaseType = AppConfig.AB_RELEASE_TYPE_DEV;
        sScreen = Do("click Information");
        Assert.Contains("Bundle ID Full: com.daltetec.goo.spelling.en.v2.full", sScreen);
        Assert.Contains("Ad Network: ADMOB", sScreen);
        Assert.Contains("Interstitial loaded: ", sScreen);
    }
}
