/*
 * Reads string entries from the WPF application resources and turns each literal backslash-n
 * sequence in them into the platform newline.
 */
namespace Lannelia.AlbumMaker.Manager
{
    using System;
    using System.Windows;

    using Talretec.Office.Util;

    internal sealed class StringManager
    {
        public static string GetString(string resourceId)
        {
            // The as cast gives null for a missing key or a non-string resource, and both come
            // back as an empty string.
            string resource = Application.Current.Resources[resourceId] as string;

            if (StringUtil.IsNullOrEmpty(resource))
            {
                return string.Empty;
            }

            return resource.Replace("\\n", Environment.NewLine);
        }

        public static string TrimResourceString(string text)
        {
            text = text.Replace("\\n", Environment.NewLine);
            return text;
        }
    }
}
