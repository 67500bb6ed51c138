using System.Text;

namespace Talretec.Util
{
    /// <summary>
    /// String resources written for printf keep "%s"/"%d" placeholders; this turns them into .NET
    /// "{0}", "{1}", … in order ("%%" stays a literal '%'; a "{0}" already there is kept) so
    /// string.Format can use them.
    /// </summary>
    public static class FormatExtensions
    {
        /// <summary>
        /// With no arguments the converted format is returned ("%sx%s" gives "{0}x{1}"); with
        /// arguments it is filled in. A null format gives null.
        /// </summary>
        public static string ToCSharpFormat(this string format, params object[] args)
        {
            if (format == null)
                return null;

            StringBuilder result = new StringBuilder(format.Length + 8);
            int index = 0;
            for (int i = 0; i < format.Length; i++)
            {
                char c = format[i];
                if (c == '%' && i + 1 < format.Length)
                {
                    char next = format[i + 1];
                    if (next == '%')
                    {
                        result.Append('%');
                        i++;
                        continue;
                    }
                    if (next == 's' || next == 'd' || next == 'i' || next == 'u' || next == 'f' || next == 'x' || next == 'c')
                    {
                        result.Append('{').Append(index++).Append('}');
                        i++;
                        continue;
                    }
                }
                result.Append(c);
            }

            if (args == null || args.Length == 0)
                return result.ToString();

            return string.Format(result.ToString(), args);
        }
    }
}
