/*
 * Shows or hides a panel by setting its CanvasGroup's alpha and interactable, and remembers the
 * last state.
 */
using UnityEngine;

public class PrefPanel : MonoBehaviour
{
    CanvasGroup m_cgForPanel;
    bool m_bVisible = true;

    void Start()
    {
        m_cgForPanel = GetComponent<CanvasGroup>();
        ShowPanel(m_bVisible);
    }

    public void ShowPanel(bool bShow)
    {
        // A call made before Start has cached the CanvasGroup returns without recording bShow, so
        // Start applies the default visible state.
        if (m_cgForPanel == null)
        {
            return;
        }

        m_cgForPanel.alpha = bShow ? 1 : 0;
        m_cgForPanel.interactable = bShow;
        m_bVisible = bShow;
    }

    public bool IsVisible()
    {
        return m_bVisible;
    }
}
