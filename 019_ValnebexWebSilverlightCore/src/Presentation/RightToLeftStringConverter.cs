/*
 * Reverses right-to-left words character by character for display. Text with no delimiter is one
 * word; otherwise it is split on one delimiter, each non-empty piece goes through ConvertToRtl,
 * and the pieces are rejoined with that delimiter, in reverse order when the whole text starts
 * right-to-left.
 */
namespace Valnebex.Web.Silverlight.Core.Presentation
{
    using global::System;
    using global::System.Windows.Data;

    /// <summary>
    /// Flips words that start with a right-to-left character. Text with delimiters is split on the
    /// first delimiter it contains, and when the first character is right-to-left the order of the pieces
    /// is also reversed.
    /// </summary>
    public class RightToLeftStringConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Searched in this order, and the split uses the first entry present in the text by list
        /// position, not by text position: "a.b c" splits on the space.
        /// </summary>
        private static string[] _aDelimiters = { " ", ".", ",", "-", "_" };

        public object Convert(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            string[] aSplittedStrings;
            string strWord;
            // A null value makes the IndexOf below throw, and a non-string value fails this cast.
            string sOriginalString = (string)value;
            bool bFirstDelimiter = false;
            bool bSeperatorFound = false;
            bool bRightToLeft = false;
            string strFinalString = string.Empty;
            string strTempOneString = string.Empty;

            // Check if any of the delimiters exist inside this string
            foreach (string Delimiter in _aDelimiters)
            {
                if (sOriginalString.IndexOf(Delimiter) != -1)
                {
                    bSeperatorFound = true;
                    break;
                }
            }

            // Is one of the delimiters exists?
            if (false == bSeperatorFound)
            {
                // No delimiter means the whole text is one word, reversed only when its first
                // character is right-to-left; an empty string also ends here and comes back
                // unchanged.
                return ConvertToRtl(sOriginalString);
            }

            strFinalString = sOriginalString;
            if (strFinalString.Length > 0)
            {
                // Only the first character of the whole text sets the order of the pieces; each
                // piece is still reversed or kept according to its own first character.
                bRightToLeft = IsRtl(strFinalString[0]);
            }

            // Divide the string to substrings by the found delimiters and convert each one to RTL string.
            foreach (string Delimiter in _aDelimiters)
            {
                if (strFinalString.IndexOf(Delimiter) != -1)
                {
                    strTempOneString = string.Empty;
                    // StringSplitOptions.None keeps empty pieces from leading, trailing or
                    // repeated delimiters; both loops skip them when joining, so "a  b" becomes "a
                    // b" and "-a-" becomes "a".
                    aSplittedStrings = strFinalString.Split(new[] { Delimiter }, StringSplitOptions.None);
                    bFirstDelimiter = true;

                    // Example: Hebrew "אב גד" splits on the space into "אב" and "גד"; walking
                    // backwards gives "דג", then " " and "בא", so "דג בא", the full reversal of
                    // the text.
                    if (bRightToLeft)
                    {
                        for (int nIdx = aSplittedStrings.Length - 1; nIdx >= 0; nIdx--)
                        {
                            strWord = aSplittedStrings[nIdx];
                            if (strWord.Length > 0)
                            {
                                // bFirstDelimiter stays true until the first non-empty piece is
                                // written, so the delimiter only ever goes between written pieces.
                                if (false == bFirstDelimiter)
                                {
                                    strTempOneString += Delimiter;
                                }

                                // Flipping a whole piece also reverses any other delimiters
                                // inside it, so only the first delimiter found is split on.
                                strTempOneString += ConvertToRtl(strWord);
                                bFirstDelimiter = false;
                            }
                            else
                            {
                                strTempOneString += strWord;
                            }
                        }
                    }
                    else
                    {
                        // Left-to-right text keeps its piece order; a right-to-left word inside it
                        // is still reversed in place, so "abc אב" gives "abc בא".
                        for (int nIdx = 0; nIdx < aSplittedStrings.Length; nIdx++)
                        {
                            strWord = aSplittedStrings[nIdx];
                            if (strWord.Length > 0)
                            {
                                if (false == bFirstDelimiter)
                                {
                                    strTempOneString += Delimiter;
                                }

                                strTempOneString += ConvertToRtl(strWord);
                                bFirstDelimiter = false;
                            }
                            else
                            {
                                strTempOneString += strWord;
                            }
                        }
                    }

                    strFinalString = strTempOneString;
                    break;
                }
            }

            return strFinalString;
        }

        public object ConvertBack(object value, Type targetType, object parameter, global::System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        private string ConvertToRtl(string sOriginalString)
        {
            string strRetVal = string.Empty;
            if (sOriginalString.Length == 0)
            {
                return sOriginalString;
            }

            if (IsRtl(sOriginalString[0]))
            {
                return FlipString(sOriginalString);
            }

            strRetVal = sOriginalString;

            return strRetVal;
        }

        /// <summary>
        /// True for code points U+0590 through U+077F, the Hebrew, Arabic, Syriac and Arabic
        /// Supplement blocks; anything outside that range counts as left-to-right.
        /// </summary>
        private bool IsRtl(char c)
        {
            return ((c >= 0x0590) && (c <= 0x077F));
        }

        private string FlipString(string sOriginalString)
        {
            string strRetVal = string.Empty;
            for (int nIdx = sOriginalString.Length - 1; nIdx >= 0; nIdx--)
            {
                strRetVal += sOriginalString[nIdx];
            }

            return strRetVal;
        }
        #endregion
    }
}
