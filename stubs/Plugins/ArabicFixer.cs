// Stand-in for the ArabicSupport plug-in, which can't be had: letter shaping would outgrow its
// three callers, so the text only comes back in right-to-left display order, line by line.
using System;

namespace ArabicSupport
{
    public static class ArabicFixer
    {
        public static string Fix(string sText)
        {
            return Fix(sText, false, true);
        }

        public static string Fix(string sText, bool bShowTashkeel, bool bUseHinduNumbers)
        {
            string[] arrLines = sText.Split('\n');
            for (int i = 0; i < arrLines.Length; i++)
            {
                char[] arrChars = arrLines[i].ToCharArray();
                Array.Reverse(arrChars);
                arrLines[i] = new string(arrChars);
            }
            return string.Join("\n", arrLines);
        }
    }
}
