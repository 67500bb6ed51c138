// Stand-in for the text recognition (OCR) engine the programs drive: no recognizer is installed here, so recognition never yields text.
using System;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Runs text recognition on a picture for the programs' "import characters from picture"
    /// commands.
    /// </summary>
    public sealed class OcrManager
    {
        private static readonly OcrManager instance = new OcrManager();

        public static OcrManager Instance
        {
            get { return instance; }
        }

        private OcrManager()
        {
        }

        /// <summary>
        /// Recognizes the text of a picture the user chooses, as the conversion type says; false
        /// when nothing was recognized.
        /// </summary>
        public bool ExcuteHocr(Talretec.Controls.Engine engine, OcrConversionSettingsDlg.Type type, string commandName)
        {
            return false;
        }

        /// <summary>
        /// Recognizes the text of a bitmap and inserts it; false when nothing was recognized.
        /// </summary>
        public bool ImportTextFromBitmap(Talretec.Controls.Engine engine, IntPtr hbitmap)
        {
            return false;
        }
    }
}
