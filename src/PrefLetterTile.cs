/*
 * A tappable tile that forwards pointer-down to a receiver object by SendMessage with a named
 * method, passing the tile's own GameObject, and hides itself through its CanvasGroup. Taps do
 * nothing until SetMessageReceiver has been called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PrefLetterTile : MonoBehaviour, IPointerDownHandler
{
    GameObject m_goForMessages;
    string m_sReceiverFunction;
    bool m_bVisible = true;

    #region Monohaviour Functions
    void Awake()
    {
        SetVisible(true);
    }

    void Start()
    {
    }

    void Update()
    {
    }
    #endregion

    #region Public Functions
    public void SetMessageReceiver(GameObject go, string sReceiverFunction)
    {
        m_goForMessages = go;
        m_sReceiverFunction = sReceiverFunction;
    }
    #endregion

    #region Button Functions
    public void OnPointerDown(PointerEventData eventData)
    {
        if (m_goForMessages != null)
        {
            m_goForMessages.SendMessage(m_sReceiverFunction, gameObject);
        }
        // Marks the event as used after the receiver has been notified.
        eventData.Use();
    }

    public void SetVisible(bool bVisible)
    {
        // Needs a CanvasGroup on the same object, since Awake calls this straight away. Turning
        // off blocksRaycasts also keeps a hidden tile from receiving OnPointerDown.
        CanvasGroup cgForTile = GetComponent<CanvasGroup>();
        cgForTile.alpha = bVisible ? 1 : 0;
        cgForTile.interactable = bVisible;
        cgForTile.blocksRaycasts = bVisible;
        m_bVisible = bVisible;
    }

    public bool IsVisible()
    {
        return m_bVisible;
    }
    #endregion
}
