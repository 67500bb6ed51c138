/*
 * Models theme fonts in layers. TextFont names one typeface, with optional panose, pitch-family
 * and charset values, and SupplementalFont pairs a script with a typeface. Fonts groups the latin,
 * ea and cs TextFonts with a list of supplemental fonts, and FontScheme names a major and a minor
 * Fonts set. Each type is built through a static Create that forwards to a private constructor,
 * which asserts that its required arguments are non-null. After construction, only the optional
 * TextFont attributes and the supplemental list can change.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    #region FontScheme

    public sealed class TextFont
    {
        private readonly string typeface;
        public string Typeface
        {
            get { return typeface; }
        }
        public int? Panose
        {
            get;
            set;
        }
        public byte? PitchFamily
        {
            get;
            set;
        }
        public byte? Charset
        {
            get;
            set;
        }

        /// <summary>
        /// Only null is rejected, so an empty typeface passes.
        /// </summary>
        private TextFont(string typeface)
        {
            Debug.AssertThrow(typeface != null, ErrorCode.Argument);

            this.typeface = typeface;
        }

        public static TextFont Create(string typeface)
        {
            return new TextFont(typeface);
        }
    }

    public sealed class SupplementalFont
    {
        private readonly string script;
        private readonly string typeface;

        public string Script
        {
            get { return script; }
        }

        public string Typeface
        {
            get { return typeface; }
        }

        private SupplementalFont(string script, string typeface)
        {
            Debug.AssertThrow(script != null, ErrorCode.Argument);
            Debug.AssertThrow(typeface != null, ErrorCode.Argument);

            this.script = script;
            this.typeface = typeface;
        }

        public static SupplementalFont Create(string script, string typeface)
        {
            return new SupplementalFont(script, typeface);
        }
    }

    public sealed class Fonts
    {
        private readonly TextFont latin;
        private readonly TextFont ea;
        private readonly TextFont cs;
        /// <summary>
        /// Created empty and exposed through SupplementalFonts, so callers can also add to it after
        /// Create.
        /// </summary>
        private List<SupplementalFont> supplementalFonts = List<SupplementalFont>.Create();

        public TextFont Latin
        {
            get { return latin; }
        }

        public TextFont Ea
        {
            get { return ea; }
        }

        public TextFont Cs
        {
            get { return cs; }
        }

        public List<SupplementalFont> SupplementalFonts
        {
            get { return supplementalFonts; }
        }

        private Fonts(TextFont latin, TextFont ea, TextFont cs)
        {

            // 폰트 요소 3가지는 기본적으로 사용해야 함
            Debug.AssertThrow(latin != null, ErrorCode.Argument);
            Debug.AssertThrow(ea != null, ErrorCode.Argument);
            Debug.AssertThrow(cs != null, ErrorCode.Argument);

            this.latin = latin;
            this.ea = ea;
            this.cs = cs;
        }

        /// <summary>
        /// Null entries in the params array are dropped rather than stored, so Create(latin, ea,
        /// cs, f1, null, f2) ends with the two supplemental fonts f1 and f2.
        /// </summary>
        public static Fonts Create(TextFont latin, TextFont ea, TextFont cs, params SupplementalFont[] fonts)
        {
            Fonts font = new Fonts(latin, ea, cs);
            foreach (SupplementalFont item in fonts)
            {
                if (item != null)
                    font.SupplementalFonts.Add(item);
            }

            return font;
        }
    }

    // Font Scheme
    public sealed class FontScheme
    {
        public string Name
        {
            get { return name; }
        }
        public Fonts Major
        {
            get { return major; }
        }
        public Fonts Minor
        {
            get { return minor; }
        }
        private readonly string name;
        private readonly Fonts major;
        private readonly Fonts minor;

        private FontScheme(string name, Fonts major, Fonts minor)
        {
            // An empty name is accepted here, unlike in ColorScheme; only null is rejected.
            Debug.AssertThrow(name != null, ErrorCode.Argument);
            Debug.AssertThrow(major != null, ErrorCode.Argument);
            Debug.AssertThrow(minor != null, ErrorCode.Argument);

            this.name = name;
            this.major = major;
            this.minor = minor;
        }

        public static FontScheme Create(string name, Fonts major, Fonts minor)
        {
            return new FontScheme(name, major, minor);
        }
    }

    #endregion
}
