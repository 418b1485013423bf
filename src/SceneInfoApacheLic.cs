/*
 * Plays a click sound when the scene loads and returns to the Information scene on Escape or the
 * exit button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneInfoApacheLic : MonoBehaviour {

	public Text		m_label;

	public AudioClip		m_audioButtonClick;

	// Use this for initialization
	void Awake ()
	{
		PlayButtonSound();
	}

	void Start()
	{
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown (KeyCode.Escape)) {
			Helper.LoadScene("Information");
		}
	}

	public void OnExitClick()
	{
		Helper.LoadScene("Information");
	}

	
	private void PlayButtonSound()
	{
		Log.Msg ("play sound in apache info");
		// The click plays only when sound is enabled.
		if (AppSettings.sound_enabled) {
			GetComponent<AudioSource>().PlayOneShot(m_audioButtonClick);
		}
	}
}
