using System.Collections.Generic;
using System.Drawing.Imaging;
using Talretec.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// File dialog filters for pictures, built from the image decoders installed on the machine.
    /// </summary>
    public static class ImageFilterUtil
    {
        /// <summary>
        /// "All pictures|*.BMP;*.JPG;…|BMP (*.BMP)|*.BMP|…": every decoder's extensions together,
        /// then one entry per decoder.
        /// </summary>
        public static string GetLoadedImageFilter(StringManager stringManager)
        {
            string allLabel = stringManager == null ? null : stringManager.GetString("IDS_AllImageFilter", false);
            if (string.IsNullOrEmpty(allLabel))
            {
                allLabel = "All Pictures";
            }

            List<string> all = new List<string>();
            List<string> entries = new List<string>();
            foreach (ImageCodecInfo decoder in ImageCodecInfo.GetImageDecoders())
            {
                all.Add(decoder.FilenameExtension);
                entries.Add(string.Format("{0} ({1})|{1}", decoder.FormatDescription, decoder.FilenameExtension));
            }

            entries.Insert(0, allLabel + "|" + string.Join(";", all));
            return string.Join("|", entries);
        }
    }
}
