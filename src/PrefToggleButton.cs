/*
 * A three-state button that swaps its Image sprite and tint for the selected, unselected and
 * disabled states. OnClick plays a click sound when sound is on, then flips between selected and
 * unselected. A disabled button ignores both clicks and Toggle, so SetState is the only way out of
 * that state.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrefToggleButton : MonoBehaviour
{
    public Sprite m_spriteOn;
    public Sprite m_spriteOff;
    public Sprite m_spriteDisabled;
    public AudioClip m_audioClip;
    public AudioSource m_audioSource;
    Image m_imageButton;
    EToggleState m_eState = EToggleState.EToggle_Unselected;

    // Use this for initialization
    void Start()
    {
        // Applies the stored state so the sprite matches it; a SetState made before Start is
        // applied again here.
        SetState(m_eState);
    }

    public void Toggle()
    {
        if (m_eState == EToggleState.EToggle_Disabled)
        {
            return;
        }

        if (m_eState == EToggleState.EToggle_Selected)
        {
            SetState(EToggleState.EToggle_Unselected);
        }
        else
        {
            SetState(EToggleState.EToggle_Selected);
        }
    }

    public EToggleState GetState()
    {
        return m_eState;
    }

    public void SetState(EToggleState eToggleState)
    {
        m_eState = eToggleState;
        // Selected uses a plain white tint so the sprite shows unaltered. Unselected and disabled
        // share grid_button_color. Any state other than Selected or Unselected gets the disabled
        // sprite.
        if (m_eState == EToggleState.EToggle_Selected)
        {
            GetComponent<Image>().sprite = m_spriteOn;
            GetComponent<Image>().color = new Color32(255, 255, 255, 255);
        }
        else if (m_eState == EToggleState.EToggle_Unselected)
        {
            GetComponent<Image>().sprite = m_spriteOff;
            GetComponent<Image>().color = UIColors.grid_button_color;
        }
        else
        {
            GetComponent<Image>().sprite = m_spriteDisabled;
            GetComponent<Image>().color = UIColors.grid_button_color;
        }
    }

    public void OnClick()
    {
        // Checked here as well as in Toggle, so a disabled button also plays no sound.
        if (m_eState == EToggleState.EToggle_Disabled)
        {
            return;
        }
        PlayButtonSound();
        Toggle();
    }

    void PlayButtonSound()
    {
        if (AppSettings.sound_enabled)
        {
            if (m_audioSource != null)
            {
                m_audioSource.PlayOneShot(m_audioClip);
            }
            else
            {
                // Goes through Debug directly rather than Log, so it prints in every build type.
                Debug.LogError("No audio source reference");
            }
        }
    }
}
