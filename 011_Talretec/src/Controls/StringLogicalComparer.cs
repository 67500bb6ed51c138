using System;

namespace Talretec.Controls
{
    /// <summary>
    /// 논리적인 문자열을 비교해준다
    /// </summary>
    internal sealed class StringLogicalComparer
    {
        /// <summary>
        /// 논리적으로 문자열을 비교함 (ex, 1,2,10 등을 숫자로 인식)
        /// </summary>
        /// <param name="s1"></param>
        /// <param name="s2"></param>
        /// <returns></returns>
        public static int Compare(string s1, string s2)
        {
            //Null Check.
            if (s1 == null && s2 == null)
                return (0);
            // Null sorts before every string, and empty sorts before every non-empty string.
            if (s1 == null)
                return (-1);
            if (s2 == null)
                return (1);

            //비어있는 문자열 처리.
            if (s1 == string.Empty && s2 == string.Empty)
                return 0;
            if (s1.Equals(string.Empty))
                return (-1);
            if (s2.Equals(string.Empty))
                return (1);

            // First char special.
            // Get first digit sign, if it exists
            bool isS1Letter = Char.IsLetterOrDigit(s1, 0);
            // A leading letter or digit sorts after a leading symbol: "-a" comes before "a".
            bool isS2Letter = Char.IsLetterOrDigit(s2, 0);
            //Letter<->Digit<->Non Digit
            if (isS1Letter && !isS2Letter)
                return 1;
            if (!isS1Letter && isS2Letter)
                return -1;

            int compareNum = 0;
            // Indices move together one character at a time; CompareNum moves each one to the last
            // digit of its number.
            for (int thisChar = 0, thatChar = 0; true; )
            {
                // digit sections: isDigitSeq(c) means digit without sign
                //digit 는 두 종류: +-, Digit
                //그리고 무부호 digit
                bool isDigitSeq1 = Char.IsDigit(s1, thisChar); //부호 제외 Digit
                bool isDigitSeq2 = Char.IsDigit(s2, thatChar);
                //둘다 Digit이 아닌 경우
                if (!isDigitSeq1 && !isDigitSeq2)
                {
                    //둘다 Letter인지?
                    bool isLetterSeq1 = Char.IsLetter(s1, thisChar);
                    bool isLetterSeq2 = Char.IsLetter(s2, thatChar);
                    // Letters compare without case; two symbols compare by their character code.
                    if (isLetterSeq1 && isLetterSeq2 || (!isLetterSeq1 && !isLetterSeq2))
                    {
                        //char shortcut: letterOrDigit s1, s2
                        //둘다 Letter일 경우 대소문자 구분없이 비교
                        //둘다 Letter가 아닌 경우 비교
                        if (isLetterSeq1 && isLetterSeq2)
                            compareNum = Char.ToLower(s1[thisChar]).CompareTo(Char.ToLower(s2[thatChar]));
                        else
                            compareNum = s1[thisChar].CompareTo(s2[thatChar]);
                        if (compareNum != 0)
                            return (compareNum);
                    }
                    else
                    {//한개만 Letter 인 경우
                        //Letter!=Symbol
                        if (!isLetterSeq1 && isLetterSeq2)
                            return -1;
                        if (isLetterSeq1 && !isLetterSeq2)
                            return 1;
                    }
                }
                else if (isDigitSeq1 && isDigitSeq2)
                {
                    //둘다 DigitSeq 인경우
                    compareNum = CompareNum(s1, ref thisChar, s2, ref thatChar);
                    if (compareNum != 0)
                        return (compareNum);
                }
                else
                {
                    // same char in different sections - digit seq < letter
                    if (isDigitSeq1)
                        return (-1);
                    if (isDigitSeq2)
                        return (1);
                }

                thisChar++;
                thatChar++;
                // A string that is the start of the other sorts first: "ab" before "abc".
                if (thisChar >= s1.Length && thatChar >= s2.Length)
                    return (0); // if this is reached both strings are evaluated as equal
                // Reached after a letter tie, or after numbers of different length such as "a1"
                // and "ab".
                if (thisChar >= s1.Length)
                    return (-1); // if this is reached this-string is a head of that-string
                if (thatChar >= s2.Length)
                    return (1);	// if this is reached that-string is a head of this-string
            }
        }

        //문자열 숫자를 숫자로 비교 함. (ex, 03, 4, 9)
        private static int CompareNum(string s1, ref int i1, string s2, ref int i2)
        {
            // Leading zeros are skipped, so "007" and "7" compare by the digits "7".
            int nzStart1 = i1, nzStart2 = i2; // nz = non zero
            int end1 = i1, end2 = i2;

            ScanNumEnd(s1, i1, ref end1, ref nzStart1);
            ScanNumEnd(s2, i2, ref end2, ref nzStart2);

            // Set to the last digit because the caller's loop adds one more step.
            int start1 = i1; i1 = end1 - 1;
            int start2 = i2; i2 = end2 - 1;

            int nzLength1 = end1 - nzStart1;
            int nzLength2 = end2 - nzStart2;

            // A number with more significant digits is larger: "12" beats "9".
            if (nzLength1 < nzLength2)
                return (-1);
            if (nzLength1 > nzLength2)
                return (1);

            int charComparison;
            int j = nzStart2;
            for (int i = nzStart1; i <= i1; i++)
            {
                charComparison = s1[i].CompareTo(s2[j]);
                if (charComparison != 0)
                    return charComparison;
                j++;
            }

            int lenght1 = end1 - start1; // full length, including zeros
            int length2 = end2 - start2;

            // When the values are equal, more leading zeros sort first: "007" before "07" before
            // "7".
            if (lenght1 == length2)
                return (0);

            if (lenght1 > length2)
                return (-1);

            return (1);
        }

        private static void ScanNumEnd(string s, int start, ref int end, ref int nzStart)
        {
            nzStart = start;
            end = start;
            bool countZeros = true;			
            // Stops at the end of the string, so end may equal s.Length.
            while (Char.IsDigit(s, end))
            {
                // Only zeros before the first nonzero digit are skipped; for "000" nzStart reaches
                // end and the length is 0.
                if (countZeros && s[end].Equals('0'))
                    nzStart++;
                else
                    countZeros = false;
                end++;
                if (end >= s.Length)
                    break;
            }
        } // ScanNumEnd

    }
}
