/*
 * Drives the main menu scene. Start labels its two buttons with localized strings, each button
 * click loads its scene, and Escape (the Android back key in Unity) quits the application. The
 * click sound plays once when the scene wakes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Main menu: on to the exercise selection or the information screen; Escape quits.
/// </summary>
public class SceneMenuMain : MonoBehaviour
{
    public GameObject m_butGameSelection;
    public GameObject m_butInformation;
    public AudioClip m_audioButtonClick;

    void Awake()
    {
        PlayButtonSound();
    }

    void Start()
    {
        Helper.SetChildText(m_butGameSelection, AndroidStringsReader.GetString("menu_exercises", true), false, false);
        Helper.SetChildText(m_butInformation, AndroidStringsReader.GetString("menu_information", true), false, false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void OnButtonGameSelectionClick()
    {
        Helper.LoadScene("GameSelection");
    }

    public void OnButtonInformationClick()
    {
        Helper.LoadScene("Information");
    }

    private void PlayButtonSound()
    {
        if (AppSettings.sound_enabled)
        {
            // This needs an AudioSource on the same object. The sound is skipped entirely while
            // AppSettings.sound_enabled is false.
            GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
        }
    }
}
