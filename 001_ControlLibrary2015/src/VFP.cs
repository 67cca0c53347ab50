using System;
using System.Text;

namespace ControlLibrary2015
{
    /// <summary>
    /// Text helpers mirroring an older database language; most are extension methods on string and
    /// none of them accepts a null receiver.
    /// </summary>
    public static class VFP
    {
        /// <summary>
        /// Taie sau completează un string la stânga cu numărul de caractere introdus ca param
        /// Dacă param e mai mic decât str.Length, se taie str in dreapta. Este echivalentul PADL VFP.
        /// </summary>
        public static string PADL(this string str, int length, char padCharacter)
        {
            // When the string is longer than length it is cut on the right, not the left, so
            // "12345".PADL(3,'0') gives "123", the same as PADR.
            if (str.Length > length)
                return str.Substring(0, length);

            // PadLeft throws for a negative length, while a length of zero returns an empty string
            // through the branch above.
            return str.PadLeft(length, padCharacter);
        }

        /// <summary>
        /// Taie sau completează un string in dreapta cu numărul de caractere introdus ca param
        /// Dacă param e mai mic decât str.Length, se taie str in dreapta. Este echivalentul PADR VFP.
        /// </summary>
        public static string PADR(this string str, int length, char padCharacter)
        {
            // Cutting keeps the leftmost characters: "abcdef".PADR(4,' ') gives "abcd".
            if (str.Length > length)
                return str.Substring(0, length);

            return str.PadRight(length, padCharacter);
        }

        /// <summary>
        /// Echivalentul LEFT din VFP
        /// Dacă length > return str.Lenth, return str
        /// </summary>
        public static string LEFT(this string str, int length)
        {
            // A length equal to or above str.Length returns the same instance, and a negative
            // length reaches Substring and throws.
            if (str.Length > length)
                return str.Substring(0, length);

            return str;
        }

        /// <summary>
        /// Echivalentul RIGHT din VFP.
        /// Dacă length > return str.Lenth, return str
        /// </summary>
        public static string RIGHT(this string str, int length)
        {
            // Keeps the tail: "abcdef".RIGHT(2) starts at index 4 and gives "ef".
            if (str.Length > length)
                return str.Substring(str.Length - length);

            return str;
        }

        /// <summary>
        /// Echivalentul STRTRAN din VFP
        /// Dacă cExpressionSought e null sau empty, atunci returnează cSearched
        /// Dacă cExpressionSought e negăsit in cSearched, se returnează cSearched
        /// <br><see cref="VFP"/></br> în legătură cu <see cref="StringComparison"/>.
        /// </summary>
        public static string STRTRAN(this string cSearched, string cExpressionSought, string cReplacement = "", System.StringComparison stringComparison = System.StringComparison.CurrentCulture)
        {
            // A null or empty input returns exactly what was passed in, so a null cSearched comes
            // back as null.
            if (string.IsNullOrEmpty(cSearched) || string.IsNullOrEmpty(cExpressionSought))
                return cSearched;

            int startIndex = 0;
            // The comparison defaults to the current culture, so matching can differ between
            // machines unless an ordinal option is passed.
            int indexOf = cSearched.IndexOf(cExpressionSought, startIndex, stringComparison);

            // e negăsit
            if (indexOf < 0) return cSearched;

            int oldValueLength = cExpressionSought.Length;

            // A null replacement is treated like an empty one, so each match is simply removed.
            bool nullReplacement = string.IsNullOrEmpty(cReplacement);

            var buider = new StringBuilder();

            do
            {
                // Copies the text between the end of the previous match and the current one;
                // adjacent matches give zero and nothing is appended.
                int differenceBetweenIndexStart = indexOf - startIndex;
                if (differenceBetweenIndexStart > 0)
                    buider.Append(cSearched, startIndex, differenceBetweenIndexStart);

                if (!nullReplacement)
                    buider.Append(cReplacement);

                // The search resumes after the whole match, so overlaps are not counted: "aaa"
                // with "aa" replaced by "b" gives "ba".
                startIndex = indexOf + oldValueLength;
                indexOf = cSearched.IndexOf(cExpressionSought, startIndex, stringComparison);

            } while (indexOf >= 0);

            // Appends whatever follows the last match; a match at the very end leaves nothing to
            // add.
            if (startIndex < cSearched.Length)
            {
                buider.Append(cSearched, startIndex, cSearched.Length - startIndex);
            }

            return buider.ToString();
        }

        /// <summary>
        /// Ocurrences gasite in string
        /// <br>Echivalentul OCCUR din VFP</br>
        /// <br>Example: <see cref="VFP.OCCURS(System.String,System.String)"/></br>
        /// </summary>
        public static int OCCURS(this string sourceString, string searchTerm)
        {
            // find lenght before replace, replace searchTerm, find lenght after replace, subtract, divide by searchTerm lenght
            return (sourceString.Length - sourceString.Replace(searchTerm, "").Length) / searchTerm.Length;
        }

        /// <summary>
        /// Echivalentul AT() în VFP – care găsește la al n-lea occurence caracterul căutat și întoarce poziția de la începutul string-ului
        /// </summary>
        /// <param name="expressionSearched">String. Expresia care e căutată.</param>
        /// <param name="nOccurrence">Int, default 1; Numărul ocurențelor</param>
        /// <returns></returns>
        public static int AT(this string expressionSearched, char searchCharacter, int nOccurrence = 1)
        {
            // The count is of single characters, and an nOccurrence of zero or below can never
            // match, so it returns -1.
            int count = 0;

            // Returns a zero-based index, not the one-based position of the older language, and -1
            // when not found.
            for (int i = 0; i < expressionSearched.Length; i++)
            {
                if (expressionSearched[i] == searchCharacter)
                {
                    count++;
                    if (count == nOccurrence)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Echivalentul AT() în VFP – care găsește la al n-lea occurence caracterul căutat și întoarce poziția de la începutul string-ului
        /// </summary>
        /// <param name="expressionSearched"></param>
        /// <param name="searchString"></param>
        /// <param name="nOccurrence"></param>
        /// <returns></returns>
        public static int AT(this string expressionSearched, string searchString, int nOccurrence = 1)
        {
            // Uses the culture-sensitive IndexOf overload, and overlapping matches count: "aaa"
            // with "aa" finds index 0 and then 1.
            int count = 0;

            int index = -1;
            bool canRun = true;

            while (canRun)
            {
                index = expressionSearched.IndexOf(searchString, index + 1);
                if (index >= 0)
                {
                    count++;

                    // Reached only when nOccurrence is zero or negative, because a positive value
                    // returns at the equality check first.
                    if (count > nOccurrence)
                    {
                        return -1;
                    }
                    if (count == nOccurrence)
                    {
                        return index;
                    }
                }
                else
                {
                    canRun = false;
                }
            }

            // Reached only after IndexOf fails, so the value here is always -1.
            return index;
        }



    }
}
