/*
 * Describes theme formatting and how shapes point into it. FormatScheme keeps a settable name and
 * four maps keyed by eFormatSchemeType, for fill brushes, background brushes, pens and effect
 * styles. StyleRef pairs an eFormatSchemeType index with a color, and FontRef pairs an
 * eFontSchemeType index with a color. Style bundles the fill, line and effect StyleRefs with one
 * FontRef, so a Style carries index keys of the same type as the FormatScheme maps, each with a
 * color alongside.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    #region FormatScheme

    // FormScheme
    public sealed class FormatScheme
    {
        public string Name
        {
            get; set;
        }

        /// <summary>
        /// Each map is keyed by the same eFormatSchemeType values that StyleRef.Index holds.
        /// </summary>
        private Map<eFormatSchemeType, Brush> brushStyles = Map<eFormatSchemeType, Brush>.Create();
        public Map<eFormatSchemeType, Brush> BrushStyles
        {
            get { return brushStyles; }
        }

        public Map<eFormatSchemeType, Brush> backgroundStyles = Map<eFormatSchemeType, Brush>.Create();
        public Map<eFormatSchemeType, Brush> BackgroundStyles
        {
            get { return backgroundStyles; }
        }

        public Map<eFormatSchemeType, Pen> penStyles = Map<eFormatSchemeType, Pen>.Create();
        public Map<eFormatSchemeType, Pen> PenStyles
        {
            get { return penStyles; }
        }

        public Map<eFormatSchemeType, EffectStyle> effectStyles = Map<eFormatSchemeType, EffectStyle>.Create();
        public Map<eFormatSchemeType, EffectStyle> EffectStyles
        {
            get { return effectStyles; }
        }

        /// <summary>
        /// The constructor sets nothing, so a new scheme has a null Name and four empty maps until
        /// the caller fills them.
        /// </summary>
        private FormatScheme() { }

        public static FormatScheme Create()
        {
            return new FormatScheme();
        }
    }

    #endregion


    #region FormatScheme

    // Style Reference
    public sealed class StyleRef
    {
        private readonly eFormatSchemeType index;
        private readonly Color color;

        public eFormatSchemeType Index
        {
            get { return index; }
        }

        public Color Color
        {
            get { return color; }
        }

        private StyleRef(eFormatSchemeType index, Color color)
        {
            // Only the color is checked; the enum index is stored as given.
            Debug.AssertThrow(color != null, ErrorCode.Argument);

            this.index = index;
            this.color = color;
        }

        public static StyleRef Create(eFormatSchemeType index, Color color)
        {
            return new StyleRef(index, color);
        }
    }

    // Font Reference
    public sealed class FontRef
    {
        private readonly eFontSchemeType index;
        private readonly Color color;

        public eFontSchemeType Index
        {
            get { return index; }
        }

        public Color Color
        {
            get { return color; }
        }

        private FontRef(eFontSchemeType index, Color color)
        {
            // As with StyleRef, the color must be non-null, while the eFontSchemeType index is
            // taken as given.
            Debug.AssertThrow(color != null, ErrorCode.Argument);

            this.index = index;
            this.color = color;
        }

        public static FontRef Create(eFontSchemeType index, Color color)
        {
            return new FontRef(index, color);
        }
    }

    public sealed class Style
    {
        private readonly StyleRef fillRef;
        private readonly StyleRef lnRef;
        private readonly StyleRef effectRef;
        private readonly FontRef fontRef;

        public StyleRef FillRef
        {
            get { return fillRef; }
        }

        public StyleRef LnRef
        {
            get { return lnRef; }
        }

        public StyleRef EffectRef
        {
            get { return effectRef; }
        }

        public FontRef FontRef
        {
            get { return fontRef; }
        }

        /// <summary>
        /// All four references are required, so a Style can't be built with only some of fill,
        /// line, effect or font set.
        /// </summary>
        private Style(StyleRef fillRef, StyleRef lnRef, StyleRef effectRef, FontRef fontRef)
        {
            Debug.AssertThrow(fillRef != null, ErrorCode.Argument);
            Debug.AssertThrow(lnRef != null, ErrorCode.Argument);
            Debug.AssertThrow(effectRef != null, ErrorCode.Argument);
            Debug.AssertThrow(fontRef != null, ErrorCode.Argument);

            this.fillRef = fillRef;
            this.lnRef = lnRef;
            this.effectRef = effectRef;
            this.fontRef = fontRef;
        }

        public static Style Create(StyleRef fillRef, StyleRef lnRef, StyleRef effectRef, FontRef fontRef)
        {
            return new Style(fillRef, lnRef, effectRef, fontRef);
        }
    }

    #endregion
}
