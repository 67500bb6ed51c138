using System.Text;
using System;

namespace Talretec.Controls
{
    //The wis.exe String Dialog Editor produced strings are C formatted, so they must be converted to .Net string format
    public static class StringFormatConverter
    {
        /// <summary>
        /// Converts the C template and formats it with args; an empty or "IDS_" template yields an
        /// empty string without formatting.
        /// </summary>
        public static string ToCSharpFormat(string format, params object[] args)
        {
            string csharpFormat = ToCSharpFormat(format);
            if (!string.IsNullOrEmpty(csharpFormat))
            {
                return string.Format(csharpFormat, args);
            }
            return string.Empty;
        }

        public static string ToCSharpFormat(string format)
        {
            // Null, empty and text starting with "IDS_" all give an empty string, so callers
            // cannot tell them apart.
            if (string.IsNullOrEmpty(format) || format.StartsWith("IDS_"))
            {
                return string.Empty;
            }

            // Braces are text in a C template, so they are doubled to stay text in string.Format.
            format = format.Replace("{", "{{").Replace("}", "}}");
            int firstPosition = format.IndexOf('%');
            if (firstPosition == -1)
            {
                return format;
            }

            StringBuilder strBuilder = new StringBuilder(format);
            int count = 0;
            int i = firstPosition;
            // Stops one short of the end because every case reads the character after '%'; a
            // trailing lone '%' is left as is.
            while (i < strBuilder.Length - 1)
            {
                if (strBuilder[i] == '%')
                {
                    char next = strBuilder[i + 1];
                    if (next == 's' || next == 'd' || next == 'x' || next == 'f' || next == 'c' || next == 'u')
                    {
                        // Removes the two-character specifier before inserting the placeholder, so
                        // i then points at the insert position, e.g. "%s of %d" becomes "{0} of
                        // {1:d}".
                        strBuilder.Remove(i, 2);
                        if (next == 's' || next == 'c')
                        {
                            string placeholder = string.Format("{{{0}}}", count.ToString());
                            strBuilder.Insert(i, placeholder);
                            // Skips past the inserted placeholder so its braces are never
                            // rescanned.
                            i += placeholder.Length;
                        }
                        else
                        {
                            // 'u' has no .NET specifier and maps to 'd'; 'c' never reaches here
                            // because it is handled with 's' above.
                            string placeholder = string.Format("{{{0}:{1}}}", count.ToString()
                                , ((next == 'u') ? 'd' : ((next == 'c') ? 's' : next)));
                            strBuilder.Insert(i, placeholder);
                            i += placeholder.Length;
                        }
                        ++count;
                    }
                    else if ('0' <= next && next <= '9')
                    {
                        int widthLength = 1;
                        // Counts digits up to the specifier letter; widthLength is the length of the
                        // width text, e.g. 2 for "%05d".
                        for (int j = i + 2; j < strBuilder.Length; ++j)
                        {
                            next = strBuilder[j];
                            if (next == 's' || next == 'd' || next == 'x' || next == 'f' || next == 'c' || next == 'u' || next == '.')
                            {
                                if (next == 's' || next == 'c' || next == '.')
                                {
                                    // Width with 's', 'c' or a precision is not converted, and the
                                    // whole template comes back unconverted but for its doubled
                                    // braces, including specifiers already converted.
                                    return format;
                                }
                                break;
                            }
                            if ('0' > next || next > '9')
                            {
                                return format;
                            }
                            ++widthLength;
                        }
                        // No specifier letter after the digits; the template is returned with only
                        // its braces doubled.
                        if (strBuilder.Length - 1 <= i + widthLength)
                        {
                            return format;
                        }
                        string widthText = strBuilder.ToString(i + 1, widthLength);
                        next = strBuilder[i + widthLength + 1];
                        strBuilder.Remove(i, widthText.Length + 2);
                        // Leading zero becomes a zero-padded specifier, e.g. "%05d" becomes
                        // "{0:d5}"; otherwise a width gives alignment, e.g. "%5d" becomes
                        // "{0,5:d}".
                        if ('0' == widthText[0])
                        {
                            string placeholder = string.Format("{{{0}:{1}{2}}}", count.ToString()
                                , ((next == 'u') ? 'd' : ((next == 'c') ? 's' : next)), widthText.Substring(1));
                            strBuilder.Insert(i, placeholder);
                            i += placeholder.Length;
                        }
                        else
                        {
                            string placeholder = string.Format("{{{0},{1}:{2}}}", count.ToString(), widthText
                                , ((next == 'u') ? 'd' : ((next == 'c') ? 's' : next)));
                            strBuilder.Insert(i, placeholder);
                            i += placeholder.Length;
                        }
                        ++count;
                    }
                    else if (next == '.')
                    {
                        // Only the form "%.Nf" with a single digit is accepted, e.g. "%.2f"
                        // becomes "{0:f2}"; anything else returns the template with only its
                        // braces doubled.
                        if (strBuilder.Length <= i + 3)
                        {
                            return format;
                        }
                        next = strBuilder[i + 2];
                        if ('0' > next || next > '9')
                        {
                            return format;
                        }
                        next = strBuilder[i + 3];
                        if (next != 'f')
                        {
                            return format;
                        }
                        string placeholder = string.Format("{{{0}:f{1}}}", count.ToString(), strBuilder[i + 2]);
                        strBuilder.Remove(i, 4);
                        strBuilder.Insert(i, placeholder);
                        i += placeholder.Length;
                        ++count;
                    }
                    else
                    {
                        // An unknown character after '%' is kept and scanning resumes at it, so
                        // "%%" stays as two characters.
                        ++i ;
                    }
                }
                else
                {
                    ++i;
                }
            }

            return strBuilder.ToString();
        }
    }
}
