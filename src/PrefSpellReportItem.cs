using UnityEngine;
using UnityEngine.UI;

public class PrefSpellReportItem : MonoBehaviour
{
    public Image m_imageA;
    public Text m_txtA;
    public Image m_imageB;
    public Text m_txtB;
    string m_sCorrectAnswer;
    string m_sIncorrectAnswer;
    bool m_bCorrect = true;
    Color32 m_ColorGreen = new Color32(51, 160, 72, 255);
    Color32 m_ColorRed = new Color32(190, 32, 38, 255);
    Color32 m_ColorNone = new Color32(0, 0, 0, 0);

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Initialize(string sNumber, QuestionResult qResult)
    {
        // the actual question is not used here since it does not fit to the space
        // write the others, set invisible for now
        m_imageA.color = m_ColorNone;
        m_imageB.color = m_ColorNone;
        m_bCorrect = qResult.bCorrect;
        // Correct answers fill only A, in green. Wrong answers show the learner's answer in red in
        // A and the correct one in green in B.
        if (m_bCorrect)
        {
            m_imageA.color = m_ColorGreen;
            m_imageB.color = m_ColorNone;
            Helper.SetText(m_txtA, qResult.sAnswerCorrect, false, false);
            m_txtB.text = string.Empty;
        }
        else
        {
            m_imageA.color = m_ColorRed;
            m_imageB.color = m_ColorGreen;
            Helper.SetText(m_txtA, qResult.sAnswer, false, false);
            Helper.SetText(m_txtB, qResult.sAnswerCorrect, false, false);
        }
        // B's object is hidden for correct answers, so those rows show a single cell.
        Helper.SetObjectVisible(m_imageB.gameObject, !m_bCorrect);
    }
}
