using System;
using System.Windows.Media;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Util;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// Theme colour sets of the colour picker: ColCount main colours, each with RowCount - 1
    /// lighter and darker variants below it. A theme without colours builds its row from the
    /// base colour the user chose (a gradation).
    /// </summary>
    public static class ColorTheme
    {
        /// <summary>
        /// Main colours per theme.
        /// </summary>
        public const int ColCount = 10;

        /// <summary>
        /// The main row and the variant rows.
        /// </summary>
        public const int RowCount = 6;

        /// <summary>
        /// One selectable theme: the string id of its name and its main colours (null for a
        /// gradation of the chosen colour).
        /// </summary>
        public sealed class ColorThemeInfo
        {
            public ColorThemeInfo(string name, Color[] colors)
            {
                this.Name = name;
                this.Colors = colors;
            }

            public string Name { get; private set; }

            public Color[] Colors { get; private set; }
        }

        public static readonly ColorThemeInfo[] Infos = new ColorThemeInfo[]
        {
            new ColorThemeInfo("IDS_ColorThemeGradation", null),
            new ColorThemeInfo("IDS_ColorThemeOffice", new Color[]
            {
                Color.FromRgb(0xFF, 0xFF, 0xFF),
                Color.FromRgb(0x00, 0x00, 0x00),
                Color.FromRgb(0xE7, 0xE6, 0xE6),
                Color.FromRgb(0x44, 0x54, 0x6A),
                Color.FromRgb(0x44, 0x72, 0xC4),
                Color.FromRgb(0xED, 0x7D, 0x31),
                Color.FromRgb(0xA5, 0xA5, 0xA5),
                Color.FromRgb(0xFF, 0xC0, 0x00),
                Color.FromRgb(0x5B, 0x9B, 0xD5),
                Color.FromRgb(0x70, 0xAD, 0x47)
            })
        };

        /// <summary>
        /// Luminance change of each variant row: positive values lighten by that share of the
        /// way to white, negative ones darken by that share. Very dark and very light colours
        /// use their own steps, since lightening white or darkening black shows nothing.
        /// </summary>
        private static readonly float[] NormalSteps = { 0.8f, 0.6f, 0.4f, -0.25f, -0.5f };
        private static readonly float[] DarkSteps = { 0.5f, 0.35f, 0.25f, 0.15f, 0.05f };
        private static readonly float[] LightSteps = { -0.05f, -0.15f, -0.25f, -0.35f, -0.5f };

        /// <summary>
        /// The variant of baseColor on variant row step (0 to RowCount - 2).
        /// </summary>
        public static ColorInfo GetThemeColor(Color baseColor, int step)
        {
            float hue, saturation, luminance;
            ColorUtil.RgbToHsl(baseColor, out hue, out saturation, out luminance);

            float change = GetSteps(luminance)[Math.Max(0, Math.Min(step, NormalSteps.Length - 1))];
            float result = change >= 0 ? luminance + (1 - luminance) * change : luminance * (1 + change);

            return new ColorInfo(ColorUtil.HslToRgb(hue, saturation, result, baseColor.A));
        }

        /// <summary>
        /// Tooltip of a swatch: its own description, or for a variant the base colour's
        /// description followed by how much lighter or darker it is.
        /// </summary>
        public static string CreateColorDesc(StringManager stringManager, ColorInfo color, ColorInfo baseColor, int step)
        {
            if (baseColor == null || step < 0)
                return color.Desc;

            float luminance = GetLuminance(baseColor.ArgbValue);
            float change = GetSteps(luminance)[Math.Min(step, NormalSteps.Length - 1)];
            int percent = (int)Math.Round(Math.Abs(change) * 100);
            string id = change >= 0 ? "IDS_ColorLighter" : "IDS_ColorDarker";
            string format = stringManager != null ? stringManager.GetString(id) : null;
            if (string.IsNullOrEmpty(format))
                format = change >= 0 ? "Lighter %d%" : "Darker %d%";

            return string.Format("{0}, {1}", baseColor.Desc, string.Format(StringFormatConverter.ToCSharpFormat(format), percent));
        }

        /// <summary>
        /// Tooltip of a recently used colour.
        /// </summary>
        public static string CreateRecentColorDesc(StringManager stringManager, ColorInfo color)
        {
            string prefix = stringManager != null ? stringManager.GetString("IDS_RecentColor") : null;
            return string.IsNullOrEmpty(prefix) ? color.Desc : string.Format("{0} {1}", prefix, color.Desc);
        }

        private static float GetLuminance(Color color)
        {
            float hue, saturation, luminance;
            ColorUtil.RgbToHsl(color, out hue, out saturation, out luminance);
            return luminance;
        }

        private static float[] GetSteps(float luminance)
        {
            if (luminance < 0.2f)
                return DarkSteps;

            if (luminance > 0.8f)
                return LightSteps;

            return NormalSteps;
        }
    }
}
