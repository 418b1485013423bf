/*
 * Runs the general settings scene, where each click changes an AppSettings value and then relabels
 * both buttons. Start puts the toggle in the stored uppercase state and writes the labels.
 * UpdateButtonTexts both writes the labels and saves AppSettings, so every change is stored as
 * soon as it is shown. Escape and the exit button both return to the GameSelection scene.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// General settings: uppercase letters on or off, and the number of words in a test.
/// </summary>
public class SceneSettingsGeneral : MonoBehaviour
{
    public PrefToggleButton m_butUppercase;
    public GameObject m_butWordsPerTest;
    public AudioClip m_audioButtonClick;

    /// <summary>
    /// These are the allowed test lengths, in the order the button steps through them.
    /// </summary>
    private static readonly int[] WORDS_PER_TEST = { 5, 10, 15, 20 };

    void Awake()
    {
        PlayButtonSound();
    }

    void Start()
    {
        m_butUppercase.SetState(AppSettings.use_uppercase_letters ? EToggleState.EToggle_Selected : EToggleState.EToggle_Unselected);
        UpdateButtonTexts();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Helper.LoadScene("GameSelection");
        }
    }

    public void OnButtonUppercaseClick()
    {
        m_butUppercase.OnClick();
        // The toggle's state is read after OnClick has flipped it, so the setting follows what the
        // button now shows.
        AppSettings.use_uppercase_letters = (m_butUppercase.GetState() == EToggleState.EToggle_Selected);
        UpdateButtonTexts();
    }

    public void OnButtonWordsPerTestClick()
    {
        PlayButtonSound();
        // Cycles through the lengths; a length not in the list goes to the first.
        int iIndex = Array.IndexOf(WORDS_PER_TEST, AppSettings.words_per_test);
        // From 20 the index 3 becomes (3 + 1) % 4 = 0, giving 5. A stored 7 has index -1, so (-1 +
        // 1) % 4 = 0 also gives 5.
        AppSettings.words_per_test = WORDS_PER_TEST[(iIndex + 1) % WORDS_PER_TEST.Length];
        UpdateButtonTexts();
    }

    public void OnExitClick()
    {
        Helper.LoadScene("GameSelection");
    }

    private void UpdateButtonTexts()
    {
        string sOn = AndroidStringsReader.GetString("settings_on", true);
        string sOff = AndroidStringsReader.GetString("settings_off", true);
        // The label reads as the localized name, a colon and the localized on or off word.
        string sText = string.Format("{0}: {1}", AndroidStringsReader.GetString("settings_uppercase_letters", true), AppSettings.use_uppercase_letters ? sOn : sOff);
        Helper.SetChildText(m_butUppercase.gameObject, sText, false, false);

        sText = string.Format("{0}: {1}", AndroidStringsReader.GetString("settings_words_per_test", true), AppSettings.words_per_test);
        Helper.SetChildText(m_butWordsPerTest, sText, false, false);

        // Because Start calls this, the settings are also saved once on entering the scene, even
        // when nothing has changed.
        AppSettings.Save();
    }

    private void PlayButtonSound()
    {
        if (AppSettings.sound_enabled)
        {
            GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
        }
    }
}
