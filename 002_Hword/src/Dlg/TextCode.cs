/*
 * Lets the user choose a text encoding for a file and previews the file's first bytes decoded in
 * that encoding. SetPreviewText must run first: it reads up to 1024 bytes of the file into
 * previewBytes and records the path. OnInitDialog builds the table of code pages and their string
 * ids, picks a default code page, fills the code-page combo and shows the default preview. The two
 * radios switch between that default and the combo's choice. Each change goes through
 * UpdatePreview, which stores the pick in CodePage for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;


using Talretec.Foundation.Interface;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Controls.Native;



namespace Hword.Dlg
{
    public class TextCode : Dialog
    {
        /// <summary>
        /// previewBuf holds the start of the file read as chars; previewBytes holds the raw bytes
        /// that UpdatePreview decodes.
        /// </summary>
        private string previewBuf;
        private byte[] previewBytes;
        /// <summary>
        /// The last code page passed to UpdatePreview, set even when no installed encoding matches
        /// it.
        /// </summary>
        public HwordDefine.CodePage CodePage { get; private set; }

        /// <summary>
        /// Maps each offered code page to the string id of its display name; the combo lists the
        /// keys in the dictionary's enumeration order.
        /// </summary>
        Dictionary<HwordDefine.CodePage, string> CodePageText = new Dictionary<HwordDefine.CodePage, string>();
        /// <summary>
        /// The decoded preview is cut to this many chars.
        /// </summary>
        const int MAX_PREVIEW_TEXT = 300;
        private HwordDefine.CodePage defaultCodePage;
        private string filePath;
        /// <summary>
        /// Makes OnActivated send the preview notification only on the first activation.
        /// </summary>
        private bool sendNodifyMessage = false;

        public TextCode(Talretec.Controls.Engine engine) : base(engine, "hword_text_code.xml")
        {
        }

        /// <summary>
        /// Runs once per dialog from OnInitDialog; Dictionary.Add throws on a key that is already
        /// present, so a second call would fail.
        /// </summary>
        private void _InitCodePage()
        {
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_EUCKR, "IDS_CODE_KS");
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_WANSUNG, "IDS_CODE_KS_CP949");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPANESE, "IDS_CODE_SJIS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLIFIED, "IDS_CODE_GB");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_TRADITIONAL, "IDS_CODE_BIG5");
            CodePageText.Add(HwordDefine.CodePage.CP_KOREAN_KPS, "IDS_CODE_KPS");
            CodePageText.Add(HwordDefine.CodePage.CP_UTF7, "IDS_CODE_UTF7");
            CodePageText.Add(HwordDefine.CodePage.CP_UTF8, "IDS_CODE_UTF8");
            CodePageText.Add(HwordDefine.CodePage.DUMMY_CP_BIGENDIAN, "IDS_CODE_BIGEND");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_DOS737, "IDS_CODE_GREEK_DOS737");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_DOS869, "IDS_CODE_GREEK_DOS869");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_ISO8859, "IDS_CODE_GREEK_ISO8859");
            CodePageText.Add(HwordDefine.CodePage.CP_GREEK_WIN1253, "IDS_CODE_GREEK_WIN1253");
            CodePageText.Add(HwordDefine.CodePage.CP_BALT_ISO, "IDS_CODE_BALT_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_BALT_WIN, "IDS_CODE_BALT_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_BALT_DOS, "IDS_CODE_BALT_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_VETNAM_WIN, "IDS_CODE_VETNAM_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_NORDIC_DOS, "IDS_CODE_NORDIC_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_DOS, "IDS_CODE_WESTEUROPE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_MAC, "IDS_CODE_WESTEUROPE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTEUROPE_ISO, "IDS_CODE_WESTEUROPE_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_WESTERN, "IDS_CODE_WESTEUROPE_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_ARABIC_WIN, "IDS_CODE_ARABIC_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_ICELANDIC_DOS, "IDS_CODE_ICELANDIC_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_ESTONIAN_ISO, "IDS_CODE_ESTONIAN_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPAN_MAC, "IDS_CODE_JAPAN_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPAN_JIS1990, "IDS_CODE_JAPAN_JIS1990");
            CodePageText.Add(HwordDefine.CodePage.CP_JAPAN_JIS, "IDS_CODE_JAPAN_JIS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_GB18030, "IDS_CODE_CHINESE_SIMPLE_GB18030");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_GB2312_80, "IDS_CODE_CHINESE_SIMPLE_GB2312_80");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_HZ, "IDS_CODE_CHINESE_SIMPLE_HZ");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_ISO2022, "IDS_CODE_CHINESE_SIMPLE_ISO2022");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_SIMPLE_MAC, "IDS_CODE_CHINESE_SIMPLE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_CNS, "IDS_CODE_CHINESE_CNS");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_ISO2022, "IDS_CODE_CHINESE_ISO2022");
            CodePageText.Add(HwordDefine.CodePage.CP_CHINESE_MAC, "IDS_CODE_CHINESE_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_CENTRAL_EROUPE_ISO, "IDS_CODE_CENTRAL_EROUPE_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_CENTRAL_EROUPE_DOS, "IDS_CODE_CENTRAL_EROUPE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_DOS, "IDS_CODE_KIRIL_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_ISO, "IDS_CODE_KIRIL_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_KOI8R, "IDS_CODE_KIRIL_KOI8R");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_KOI8U, "IDS_CODE_KIRIL_KOI8U");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_MAC, "IDS_CODE_KIRIL_MAC");
            CodePageText.Add(HwordDefine.CodePage.CP_KIRIL_WIN, "IDS_CODE_KIRIL_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_THAI_WIN, "IDS_CODE_THAI_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_DOS, "IDS_CODE_TURKEY_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_ISO, "IDS_CODE_TURKEY_ISO");
            CodePageText.Add(HwordDefine.CodePage.CP_TURKEY_WIN, "IDS_CODE_TURKEY_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_PORTUGAL_DOS, "IDS_CODE_PORTUGAL_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_FRANCE_DOS, "IDS_CODE_FRANCE_DOS");
            CodePageText.Add(HwordDefine.CodePage.CP_HEBEW_WIN, "IDS_CODE_HEBEW_WIN");
            CodePageText.Add(HwordDefine.CodePage.CP_EXT_ALPHABET, "IDS_CODE_EXT_ALPHABET");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_INTER, "IDS_CODE_EBCDIC_INTER");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_JPN, "IDS_CODE_EBCDIC_JPN");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_LATIN5, "IDS_CODE_EBCDIC_LATIN5");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_GREEK, "IDS_CODE_EBCDIC_GREEK");
            CodePageText.Add(HwordDefine.CodePage.CP_EBCDIC_US, "IDS_CODE_EBCDIC_US");
            CodePageText.Add(HwordDefine.CodePage.CP_OEM_ENGLISH, "IDS_CODE_OEM_ENGLISH");
            CodePageText.Add(HwordDefine.CodePage.CP_OEM_KIRIL, "IDS_CODE_OEM_KIRIL");
            CodePageText.Add(HwordDefine.CodePage.CP_T61, "IDS_CODE_T61");
            CodePageText.Add(HwordDefine.CodePage.CP_US_ASCII, "IDS_CODE_US_ASCII");
            CodePageText.Add(HwordDefine.CodePage.CP_LATIN_ISO9, "IDS_CODE_LATIN_ISO9");
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            _InitCodePage();

            // The default code page depends on the UI culture: the Korean EUC-KR entry for ko-KR,
            // otherwise the system ANSI code page from GetACP, cast to the enum whether or not it
            // names a member.
            if (HwordApp.ControlEngine.Framework.GetCulture() == "ko-KR")
            {
                defaultCodePage = HwordDefine.CodePage.CP_KOREAN_EUCKR;
            }
            else
            {
                defaultCodePage = (HwordDefine.CodePage)(int)(NativeMethods.GetACP());
            }

            // The code-window text is set only when the default code page is in the table;
            // otherwise it is left unchanged.
            if (CodePageText.Keys.Contains(defaultCodePage) == true)
            {
                Edit edit;
                edit = Find("IDC_CodeWindow", true) as Edit;
                if (edit != null)
                {
                    edit.Text = HwordApp.Framework.GetString(CodePageText[defaultCodePage]);
                }
            }

            Combo combo;
            combo = Find("IDC_TextCP", true) as Combo;
            if (combo != null)
            {
                combo.Commanding += new EventHandler(codeType_Commanding);

                // Each combo entry carries its code page in Tag, which the handlers cast back to
                // choose the encoding.
                foreach (var cp in CodePageText.Keys)
                {
                    Data data = new Data(HwordApp.Framework.GetString(CodePageText[cp]));
                    data.Tag = cp;
                    combo.Add(data);
                }

                // The first entry is preselected, but the combo stays disabled until the
                // other-code radio is chosen.
                combo.SelectedIndex = 0;
                combo.IsEnabled = false;
            }

            Radio radio;
            radio = Find("IDS_SystemDefault", true) as Radio;
            if (radio != null)
            {
                radio.Commanding += new EventHandler(codeWindow_Commanding);
                // The system-default radio starts checked, matching the default preview shown
                // below.
                radio.IsChecked = true;
            }

            Talretec.Controls.Widgets.Radio radio2;
            radio2 = Find("IDS_EtcCode", true) as Radio;
            if (radio2 != null)
            {
                radio2.Commanding += new EventHandler(etcEncode_Commanding);
            }

            // 미리보기 설정
            UpdatePreview(defaultCodePage);
        }

        protected override void OnActivated()
        {
            base.OnActivated();
            // The notification with the file path and window handle goes out once; filePath is
            // whatever SetPreviewText stored, or null if it was never called.
            if (sendNodifyMessage == false)
            {
                sendNodifyMessage = true;
                HwordApp.Instance.EngineSiteProxy.NotifyDocumentPreview(filePath, GetHandle());
            }
        }

        /// <summary>
        /// Switching to another code enables the combo and previews its current entry at once.
        /// </summary>
        void etcEncode_Commanding(object sender, EventArgs e)
        {
            var combo = Find("IDC_TextCP", true) as Combo;
            if (combo != null)
            {
                combo.IsEnabled = true;
                UpdatePreview((HwordDefine.CodePage)combo.GetSelectedItem().Tag);
            }
        }

        /// <summary>
        /// Returning to the system default disables the combo and previews the default code page
        /// again.
        /// </summary>
        void codeWindow_Commanding(object sender, EventArgs e)
        {
            var combo = Find("IDC_TextCP", true) as Combo;
            if (combo != null)
            {
                combo.IsEnabled = false;
            }
            UpdatePreview(defaultCodePage);
        }

        void codeType_Commanding(object sender, EventArgs e)
        {
            Combo combo = sender as Combo;
            UpdatePreview((HwordDefine.CodePage)combo.GetSelectedItem().Tag);
        }

        /// <summary>
        /// Searches the installed encodings for one whose number equals the code page; if none
        /// matches, the preview is left as it was. A match decodes previewBytes, so SetPreviewText
        /// must have been called before. The result is cut to 300 chars: for example, 1024 bytes of
        /// single-byte text give 1024 chars, and only the first 300 are shown.
        /// </summary>
        void UpdatePreview(HwordDefine.CodePage codepage)
        {
            this.CodePage = codepage;

            foreach (var encod in Encoding.GetEncodings())
            {
                if (encod.CodePage == (int)codepage)
                {
                    var Encoding = System.Text.Encoding.GetEncoding((int)codepage);
                    // The file's raw bytes are decoded in the chosen encoding, so the preview shows
                    // how the file reads in it.
                    var previewText = Encoding.GetString(previewBytes);
                    if (previewText.Length > MAX_PREVIEW_TEXT)
                    {
                        previewText = previewText.Substring(0, MAX_PREVIEW_TEXT);
                    }
                    var rich = Find("IDC_Preview", true) as RichEdit;
                    if (rich != null)
                    {
                        rich.Text = previewText;
                    }
                }
            }
        }

        public bool SetPreviewText(string filePath)
        {
            try
            {
                StreamReader readFile = new StreamReader(filePath);
                // r is the file length capped at 1024: a 500-byte file gives 500, and a 5000-byte
                // file gives 1024.
                int r = 1024 > readFile.BaseStream.Length ? (int)readFile.BaseStream.Length : 1024;
                char[] buf = new char[r];
                previewBytes = new byte[r];
                // The stream can return fewer bytes than requested, so the array is trimmed to the
                // count actually read.
                int n = readFile.BaseStream.Read(previewBytes, 0, r);
                Array.Resize(ref previewBytes, n);
                // Rewinds so the char read below also starts from the beginning of the file.
                readFile.BaseStream.Position = 0;

                // One slot is left unread, so at most r-1 chars are read. Unread slots stay '\0'
                // and remain part of previewBuf.
                readFile.Read(buf, 0, Math.Max(buf.Length - 1, 0));
                previewBuf = new string(buf);
                readFile.Close();
                // The path is stored only on success, for the notification sent in OnActivated.
                this.filePath = filePath;

                return true;
            }
            catch (IOException)
            {
                // Missing files and other IOException types give false; exceptions of other types,
                // such as UnauthorizedAccessException, propagate to the caller.
                return false;
            }
        }
    }
}
