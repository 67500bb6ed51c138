using System.Collections.Generic;

namespace Talretec.Office.Controls.Manager
{
    /// <summary>
    /// The default fonts of the user interface culture (the Windows standard font of each writing
    /// system), set up at start-up beside the string and skin managers.
    /// </summary>
    public class CultureFontManager
    {
        private static readonly Dictionary<string, string> DefaultFonts = new Dictionary<string, string>
        {
            { "ko", "Malgun Gothic" },
            { "ja", "Yu Gothic" },
            { "zh-CN", "Microsoft YaHei" },
            { "zh-TW", "Microsoft JhengHei" },
            { "ar", "Segoe UI" },
            { "he", "Segoe UI" },
            { "th", "Leelawadee UI" }
        };

        private const string LatinFont = "Segoe UI";

        private readonly Talretec.Controls.Engine engine;

        /// <summary>
        /// The default font of the culture's own script.
        /// </summary>
        public string DefaultFontName { get; private set; }

        public CultureFontManager(Talretec.Controls.Engine engine)
        {
            this.engine = engine;
            DefaultFontName = LatinFont;
        }

        /// <summary>
        /// Reads the culture the program runs in and takes its default font; a culture without
        /// its own script keeps the Latin default.
        /// </summary>
        public void InitInternal()
        {
            string culture = engine == null || engine.PathManager == null ? null : engine.PathManager.CultureName;
            DefaultFontName = LatinFont;
            if (string.IsNullOrEmpty(culture))
            {
                return;
            }

            string font;
            if (DefaultFonts.TryGetValue(culture, out font) || DefaultFonts.TryGetValue(culture.Split('-')[0], out font))
            {
                DefaultFontName = font;
            }
        }
    }
}
