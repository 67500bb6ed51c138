/*
 * Assembles a document theme from its parts. DefaultShapeDefinition pairs a required ShapeProperty
 * with an optional Style, and ObjectDefaults maps eDefaultType keys to such definitions. Theme
 * holds a name, object defaults, and the color, format and font schemes. ThemeOverride carries
 * settable replacements for just those three schemes. PresetTheme builds ready themes with an
 * empty name and null object defaults, passing a dpi into a preset format scheme and a typeface
 * into a preset font scheme.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    #region Theme
    // Default Shape Definition
    public sealed class DefaultShapeDefinition
    {
        private readonly ShapeProperty shapeProperty;
        private readonly Style style;

        public ShapeProperty ShapeProperty
        {
            get { return shapeProperty; }
        }

        public Style Style
        {
            get { return style; }
        }

        private DefaultShapeDefinition(ShapeProperty shapeProperty, Style style)
        {
            // Only the shape property is required; the style may be null.
            Debug.AssertThrow(shapeProperty != null, ErrorCode.Argument);

            this.shapeProperty = shapeProperty;
            this.style = style;
        }


        public static DefaultShapeDefinition Create(ShapeProperty shapeProperty, Style style)
        {
            return new DefaultShapeDefinition(shapeProperty, style);
        }
    }

    // Object Defautls
    public sealed class ObjectDefaults
    {
        private Map<eDefaultType, DefaultShapeDefinition> collection = Map<eDefaultType, DefaultShapeDefinition>.Create();
        private Map<eDefaultType, DefaultShapeDefinition> Collection
        {
            get { return collection; }
        }


        public DefaultShapeDefinition this[eDefaultType key]
        {
            get
            {
                // A key that was never assigned returns null instead of failing.
                if (!Collection.ContainsKey(key))
                    return null;

                return Collection[key];
            }
            set
            {
                // Null is refused on write, so a null from the getter means the key was never set.
                Debug.AssertThrow(value != null, ErrorCode.Argument);

                Collection[key] = value;
            }
        }

        private ObjectDefaults() { }

        public static ObjectDefaults Create()
        {
            return new ObjectDefaults();
        }
    }

    // Override Theme
    public sealed class ThemeOverride
    {
        public ColorScheme ColorScheme
        {
            get;
            set;
        }

        public FormatScheme FormatScheme
        {
            get;
            set;
        }

        public FontScheme FontScheme
        {
            get;
            set;
        }

        /// <summary>
        /// All three schemes start null and are filled through the setters as needed.
        /// </summary>
        private ThemeOverride() { }

        public static ThemeOverride Create()
        {
            return new ThemeOverride();
        }
    }

    // Theme
    public sealed class Theme
    {
        private readonly string name;
        private readonly ObjectDefaults objectDefaults;
        private readonly ColorScheme colorScheme;
        private FormatScheme formatScheme;
        private FontScheme fontScheme;

        public string Name
        {
            get { return name; }
        }

        public ObjectDefaults ObjectDefaults
        {
            get { return objectDefaults; }
        }

        public ColorScheme ColorScheme
        {
            get { return colorScheme; }
        }

        public FormatScheme FormatScheme
        {
            get { return formatScheme; }
        }

        public FontScheme FontScheme
        {
            get { return fontScheme; }
        }

        private Theme(string name, ObjectDefaults objectDefaults, ColorScheme colorScheme,
            FormatScheme formatScheme, FontScheme fontScheme)
        {
            // The three schemes are required, while the name and objectDefaults may be null; the
            // preset themes below pass null for object defaults.
            Debug.AssertThrow(colorScheme != null, ErrorCode.Argument);
            Debug.AssertThrow(formatScheme != null, ErrorCode.Argument);
            Debug.AssertThrow(fontScheme != null, ErrorCode.Argument);

            this.name = name;
            this.objectDefaults = objectDefaults;
            this.colorScheme = colorScheme;
            this.formatScheme = formatScheme;
            this.fontScheme = fontScheme;
        }

        public static Theme Create(string name, ObjectDefaults objectDefaults, ColorScheme colorScheme,
            FormatScheme formatScheme, FontScheme fontScheme)
        {
            return new Theme(name, objectDefaults, colorScheme, formatScheme, fontScheme);
        }
    }

    public static class PresetTheme
    {
        public static Theme DramezaDefault(string typeface, int dpi)
        {
            // The dpi goes only to the format scheme and the typeface only to the font scheme; the
            // color scheme is read from a preset that takes no arguments.
            Theme theme = Theme.Create("", null, PresetColorScheme.DramezaDefault,
                PresetFormatScheme.DramezaDefault(dpi), PresetFontScheme.DramezaDefault(typeface));

            return theme;
        }

        public static Theme MsDefault(string typeface, int dpi)
        {
            // Built the same way as above, using the MsOffice2007Default presets for all three
            // schemes.
            Theme theme = Theme.Create("", null, PresetColorScheme.MsOffice2007Default,
                PresetFormatScheme.MsOffice2007Default(dpi), PresetFontScheme.MsOffice2007Default(typeface));

            return theme;
        }
    }
    #endregion
}
