using UnityEngine;
using UnityEngine.UI;

public class PrefReadReportItem : MonoBehaviour
{
    public Image m_imageA;
    public Text m_txtA;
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
        m_bCorrect = qResult.bCorrect;
        Helper.SetText(m_txtA, qResult.sAnswer, false, false);
        // Only the learner's answer is written. The row colour alone tells correct (green) from
        // wrong (red).
        m_imageA.color = m_bCorrect ? m_ColorGreen : m_ColorRed;
    }
}
