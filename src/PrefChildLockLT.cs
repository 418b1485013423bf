/*
 * Turns a press on this UI element into one of three outcomes, each sent by SendMessage to a
 * receiver set beforehand. OnPointerDown starts a timer that Update advances while the press
 * lasts. Reaching m_TimeToPress sends the continue message, a release before then sends the failed
 * one, and the close button sends the close one. Each receiver must be set before its event can
 * happen, because every send goes to the stored GameObject by method name.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Long-touch child lock. Holding it down for m_TimeToPress seconds sends the continue message,
/// letting go earlier sends the failed message, and its close button sends the close message.
/// </summary>
public class PrefChildLockLT : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// At 3.0 seconds and 60 frames a second, the continue message goes out about 180 frames after
    /// the press.
    /// </summary>
    public float m_TimeToPress = 3.0f;
    public Text m_textInfo;

    GameObject m_goReceiverContinue;
    string m_sFunctionContinue;
    GameObject m_goReceiverFailed;
    string m_sFunctionFailed;
    GameObject m_goReceiverClose;
    string m_sFunctionClose;
    /// <summary>
    /// This flag is the single gate for both outcomes: whichever of Update or OnPointerUp sees it
    /// true first clears it, so one press yields at most one message.
    /// </summary>
    bool m_bPressed = false;
    float m_fTimePressed = 0.0f;

    void Update()
    {
        if (m_bPressed)
        {
            m_fTimePressed += Time.deltaTime;
            if (m_fTimePressed >= m_TimeToPress)
            {
                // The flag is cleared before sending so that the later release does not also send
                // the failed message.
                m_bPressed = false;
                m_goReceiverContinue.SendMessage(m_sFunctionContinue);
            }
        }
    }

    public void SetTexts(string sText)
    {
        Helper.SetText(m_textInfo, sText, false, false);
    }

    public void SetMessageReceiverChildLockContinue(GameObject go, string sFunction)
    {
        m_goReceiverContinue = go;
        m_sFunctionContinue = sFunction;
    }

    public void SetMessageReceiverChildLockFailed(GameObject go, string sFunction)
    {
        m_goReceiverFailed = go;
        m_sFunctionFailed = sFunction;
    }

    public void SetMessageReceiverChildLockClose(GameObject go, string sFunction)
    {
        m_goReceiverClose = go;
        m_sFunctionClose = sFunction;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_bPressed = true;
        // Each press restarts the count from zero.
        m_fTimePressed = 0.0f;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // The flag is false after a completed hold or a close, so a release at that point sends
        // nothing.
        if (m_bPressed)
        {
            m_bPressed = false;
            m_goReceiverFailed.SendMessage(m_sFunctionFailed);
        }
    }

    public void OnButtonCloseClick()
    {
        // Clearing the flag stops the timer, so neither continue nor failed can fire after
        // closing.
        m_bPressed = false;
        m_goReceiverClose.SendMessage(m_sFunctionClose);
    }
}
