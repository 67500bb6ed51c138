using System.Globalization;
using System.Windows.Input;
using Talretec.Controls.Manager;
using TalretecParameterSetModule;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// What the text fields' extensions (symbols, hanja conversion, input method state, typing
    /// completion) ask of the office programs: the symbol dialog, the framework's hanja dialogs,
    /// the engine's hanja dictionary and the current input language.
    /// </summary>
    public class OfficeEditExtSite : IEditExtSite
    {
        private const string Initials = "ㄱㄲㄴㄷㄸㄹㅁㅂㅃㅅㅆㅇㅈㅉㅊㅋㅌㅍㅎ";
        private const string Finals = "\0ㄱㄲㄳㄴㄵㄶㄷㄹㄺㄻㄼㄽㄾㄿㅀㅁㅂㅄㅅㅆㅇㅈㅊㅋㅌㅍㅎ";
        private const int SyllableBase = 0xAC00;
        private const int SyllableLast = 0xD7A3;

        private readonly Talretec.Controls.Engine engine;

        public OfficeEditExtSite(Talretec.Controls.Engine engine)
        {
            this.engine = engine;
        }

        /// <summary>
        /// Shows the symbol dialog on the selected text; the chosen symbol, or null.
        /// </summary>
        public string OpenSymbolDlg(string selectedText)
        {
            using (InsertSymbolDlg dlg = new InsertSymbolDlg(engine))
            {
                dlg.Set = new TalretecParameterSet((int)InsertSymbolDlg.SetId.ParamDialogText);
                if (!string.IsNullOrEmpty(selectedText))
                {
                    dlg.Set.SetString((int)InsertSymbolDlg.ItemId.ID_CurrentSymbol, selectedText);
                }

                if (dlg.ShowDialog() != true || dlg.Set == null || !dlg.Set.ItemExist((int)InsertSymbolDlg.ItemId.ID_Symbol))
                {
                    return null;
                }

                return dlg.Set.GetString((int)InsertSymbolDlg.ItemId.ID_Symbol);
            }
        }

        public int OpenHanjaDlg(ref string result, string text, bool isReadOnly, bool useFormat, bool canReturnBusu)
        {
            string output = string.Empty;
            int ret = engine.Framework.ShowHanjaDlg(text, false, false, false, false, false, false, ref output);
            result = output;
            return ret;
        }

        public string OpenHanjaBusuDlg()
        {
            string output = null;
            return engine.Framework.ShowHanjaBusuDlg(ref output) < 0 ? null : output;
        }

        public string OpenHanjaMeanDlg()
        {
            string output = null;
            return engine.Framework.ShowHanjaMeanDlg(ref output) < 0 ? null : output;
        }

        /// <summary>
        /// Replaces each hanja of the text that the engine's dictionary reads as one hangul
        /// syllable; returns how many were replaced.
        /// </summary>
        public int ConvertHanjaToHangul(ref string result, string text)
        {
            result = text;
            if (string.IsNullOrEmpty(text))
            {
                return 0;
            }

            int converted = 0;
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                string[] readings = TalretecOfficeModule.HanjaUtilProxy.ConvertHanjaToHangul(chars[i].ToString());
                if (readings != null && readings.Length > 0 && readings[0].Length == 1 && readings[0][0] != chars[i])
                {
                    chars[i] = readings[0][0];
                    ++converted;
                }
            }

            result = new string(chars);
            return converted;
        }

        /// <summary>
        /// The engine's dictionary holds no hanja words here, so no word matches.
        /// </summary>
        public int SearchMatchSelectionWord(ref string result, string text)
        {
            return 0;
        }

        public int SearchMatchWord(ref string result, string text)
        {
            return 0;
        }

        /// <summary>
        /// The LCID of the current input language (1042 Korean, 1033 English).
        /// </summary>
        public int GetHimLang()
        {
            CultureInfo culture = InputLanguageManager.Current == null ? null : InputLanguageManager.Current.CurrentInputLanguage;
            return culture == null ? CultureInfo.CurrentCulture.LCID : culture.LCID;
        }

        /// <summary>
        /// The Korean keyboard layout: 0, the standard two-set layout.
        /// </summary>
        public int GetHimKeyboard()
        {
            return 0;
        }

        /// <summary>
        /// Whether <paramref name="source"/>, as typed so far, can still become the start of
        /// <paramref name="data"/>: all but its last character match, and the last one is a
        /// hangul syllable or consonant still being composed into data's ("하" or "ㅎ" for "한",
        /// "한" for "하나").
        /// </summary>
        public bool IsTypingPrefix(string data, string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return true;
            }

            if (data == null || data.Length < source.Length)
            {
                return false;
            }

            int last = source.Length - 1;
            if (string.CompareOrdinal(data, 0, source, 0, last) != 0)
            {
                return false;
            }

            char typed = source[last];
            char target = data[last];
            if (typed == target)
            {
                return true;
            }

            if (!IsSyllable(target))
            {
                return false;
            }

            int targetInitial = (target - SyllableBase) / (21 * 28);
            int targetMedial = (target - SyllableBase) / 28 % 21;
            int targetFinal = (target - SyllableBase) % 28;

            int typedInitial = Initials.IndexOf(typed);
            if (typedInitial >= 0)
            {
                return typedInitial == targetInitial;
            }

            if (!IsSyllable(typed))
            {
                return false;
            }

            int initial = (typed - SyllableBase) / (21 * 28);
            int medial = (typed - SyllableBase) / 28 % 21;
            int final = (typed - SyllableBase) % 28;
            if (initial != targetInitial || medial != targetMedial)
            {
                return false;
            }

            if (final == 0)
            {
                return true;
            }

            // A final consonant typed last may still become the next syllable's initial.
            if (targetFinal == 0 && data.Length > source.Length && IsSyllable(data[source.Length]))
            {
                int nextInitial = (data[source.Length] - SyllableBase) / (21 * 28);
                return Initials.IndexOf(Finals[final]) == nextInitial;
            }

            return false;
        }

        private static bool IsSyllable(char c)
        {
            return c >= SyllableBase && c <= SyllableLast;
        }
    }
}
