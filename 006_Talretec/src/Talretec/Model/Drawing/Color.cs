/*
 * Represents a drawing colour as a tagged value: the readonly type field says which of six kinds
 * it is, and the untyped ColorInfo slot holds the matching private nested record (RGB bytes, a
 * scheme, system or preset enum value, scRGB floats, or HSL hue, saturation and lightness).
 * Instances come only from the static Create methods and the many static shortcut properties. Each
 * of these calls the private constructor with a kind and then fills ColorInfo with the matching
 * record, so the two always agree. The public getters check the kind first and return null for any
 * other kind, so ColorInfo is cast only when it matches. An optional ColorEffect is carried
 * alongside and takes part in Equals, while GetHashCode mixes only the kind with the discrete
 * values.
 */
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    //色彩类型
    public enum eColorType
    {
        /// <summary>
        /// sRGB色彩空间下得颜色定义,r,g,b，[0,255]
        /// </summary>
        srgbClr,
        /// <summary>
        /// 当前主题方案中定义的色彩。
        /// </summary>
        schemeClr,
        /// <summary>
        /// 在当前主题定义的系统颜色方案中指定的系统颜色。
        /// </summary>
        sysClr,
        /// <summary>
        /// 预置的方案颜色
        /// </summary>
        prstClr,
        /// <summary>
        /// ScRGB色彩空间下的色彩定义，r,g,b均为[0,1]的数值，如果超过[0,1]则裁剪到边界。
        /// </summary>
        scrgbClr,
        /// <summary>
        /// 使用hsl定义，改变颜色，参考send，modImage
        /// </summary>
        hslClr,
    }
    /// <summary>
    /// Fixed in kind and values once built; only ColorEffect can be reassigned. Every shortcut
    /// property builds a new instance on each read, so callers must compare colours with Equals or
    /// == rather than by reference.
    /// </summary>
    public sealed class Color
    {
        /// <summary>
        /// Set once by the private constructor; it decides which nested record ColorInfo holds and
        /// which public getters return values instead of null.
        /// </summary>
        private readonly eColorType type;
        public eColorType Type
        {
            get { return type; }
        }
        /// <summary>
        /// Holds one of RgbColor, SchemeColor, SystemColor, PresetColor, ScRgbColor or HslColor,
        /// chosen to match type. The getters cast it according to type, so storing a record of
        /// another class would make those getters throw InvalidCastException. Only the Create
        /// methods assign it, straight after construction.
        /// </summary>
        private object ColorInfo { get; set; }
        #region Rgb
        /// <summary>
        /// A private constructor plus static Create is the only way to make one, so the three
        /// channel bytes are fixed at creation; the byte type already limits each channel to
        /// 0..255.
        /// </summary>
        private sealed class RgbColor
        {
            private readonly byte r;
            private readonly byte g;
            private readonly byte b;
            public byte R
            {
                get { return r; }
            }
            public byte G
            {
                get { return g; }
            }
            public byte B
            {
                get { return b; }
            }

            private RgbColor(byte r, byte g, byte b)
            {
                this.r = r;
                this.g = g;
                this.b = b;
            }

            public static RgbColor Create(byte r, byte g, byte b)
            {
                return new RgbColor(r, g, b);
            }
        }
        /// <summary>
        /// Each channel getter returns null unless the kind is srgbClr, so Color.Accent1.R is null
        /// while CreateFromRgb(10, 20, 30).R is 10; the cast on ColorInfo is reached only after
        /// that check passes.
        /// </summary>
        public byte? R { get { return Type != eColorType.srgbClr ? (byte?)null : ((RgbColor)ColorInfo).R; } }
        public byte? G { get { return Type != eColorType.srgbClr ? (byte?)null : ((RgbColor)ColorInfo).G; } }
        public byte? B { get { return Type != eColorType.srgbClr ? (byte?)null : ((RgbColor)ColorInfo).B; } }
        #endregion

        #region Scheme
        /// <summary>
        /// Wraps one eSchemeType value; like the other records it is built only through Create and
        /// never changes afterwards.
        /// </summary>
        private sealed class SchemeColor
        {
            private readonly eSchemeType val;
            public eSchemeType Value { get { return val; } }

            private SchemeColor(eSchemeType val)
            {
                this.val = val;
            }

            public static SchemeColor Create(eSchemeType val)
            {
                return new SchemeColor(val);
            }
        }
        /// <summary>
        /// Null for any kind but schemeClr, which lets Equals and GetHashCode read it on every
        /// colour without a cast failing.
        /// </summary>
        public eSchemeType? SchemeValue { get { return Type != eColorType.schemeClr ? (eSchemeType?)null : ((SchemeColor)ColorInfo).Value; } }
        #endregion

        #region System
        /// <summary>
        /// Wraps one eSystemType value, fixed at creation through Create.
        /// </summary>
        private sealed class SystemColor
        {
            private readonly eSystemType val;
            public eSystemType Value { get { return val; } }

            private SystemColor(eSystemType val)
            {
                this.val = val;
            }

            public static SystemColor Create(eSystemType val)
            {
                return new SystemColor(val);
            }
        }
        /// <summary>
        /// Null unless the kind is sysClr; only the system shortcut properties produce colours for
        /// which this has a value.
        /// </summary>
        public eSystemType? SystemValue { get { return Type != eColorType.sysClr ? (eSystemType?)null : ((SystemColor)ColorInfo).Value; } }
        #endregion

        #region Preset
        /// <summary>
        /// Wraps one ePresetType value, fixed at creation through Create.
        /// </summary>
        private sealed class PresetColor
        {
            private readonly ePresetType val;
            public ePresetType Value { get { return val; } }

            private PresetColor(ePresetType val)
            {
                this.val = val;
            }

            public static PresetColor Create(ePresetType val)
            {
                return new PresetColor(val);
            }
        }

        /// <summary>
        /// Null unless the kind is prstClr, so a preset colour and an RGB colour never expose each
        /// other's values.
        /// </summary>
        public ePresetType? PresetValue { get { return Type != eColorType.prstClr ? (ePresetType?)null : ((PresetColor)ColorInfo).Value; } }
        #endregion

        #region ScRgb
        /// <summary>
        /// Holds scRGB channels as floats; the constructor runs each through MathUtil.Clamp with
        /// bounds 0 and 1 before storing, so the getters return the stored values, not the raw
        /// arguments.
        /// </summary>
        private class ScRgbColor
        {
            private readonly float r;
            private readonly float g;
            private readonly float b;
            public float R
            {
                get { return r; }
            }
            public float G
            {
                get { return g; }
            }
            public float B
            {
                get { return b; }
            }

            /// <summary>
            /// Bounding happens here rather than in CreateFromScRgb, so every path that builds an
            /// ScRgbColor goes through the same MathUtil.Clamp calls.
            /// </summary>
            private ScRgbColor(float r, float g, float b)
            {
                this.r = MathUtil.Clamp(r, 0.0F, 1.0F);
                this.g = MathUtil.Clamp(g, 0.0F, 1.0F);
                this.b = MathUtil.Clamp(b, 0.0F, 1.0F);
            }

            public static ScRgbColor Create(float r, float g, float b)
            {
                return new ScRgbColor(r, g, b);
            }
        }
        /// <summary>
        /// Null unless the kind is scrgbClr; these are the only public way to read the stored
        /// floats.
        /// </summary>
        public float? ScR { get { return Type != eColorType.scrgbClr ? (float?)null : ((ScRgbColor)ColorInfo).R; } }
        public float? ScG { get { return Type != eColorType.scrgbClr ? (float?)null : ((ScRgbColor)ColorInfo).G; } }
        public float? ScB { get { return Type != eColorType.scrgbClr ? (float?)null : ((ScRgbColor)ColorInfo).B; } }
        #endregion

        #region Hsl
        /// <summary>
        /// Holds the hue as a Degree object with saturation and lightness as floats; only S and L
        /// go through MathUtil.Clamp, and the hue is stored as given.
        /// </summary>
        private class HslColor
        {
            private readonly Degree h;
            private readonly float s;
            private readonly float l;
            public Degree H
            {
                get { return h; }
            }
            public float S
            {
                get { return s; }
            }
            public float L
            {
                get { return l; }
            }

            private HslColor(Degree h, float s, float l)
            {
                // A null hue is rejected here before any field is assigned; the hue gets no range
                // check of its own.
                Debug.AssertThrow(h != null);
                this.h = h;
                this.s = MathUtil.Clamp(s, 0.0F, 1.0F);
                this.l = MathUtil.Clamp(l, 0.0F, 1.0F);
            }

            public static HslColor Create(Degree h, float s, float l)
            {
                return new HslColor(h, s, l);
            }
        }
        /// <summary>
        /// Degree is a reference type, so for non-HSL colours this returns plain null instead of an
        /// empty nullable value.
        /// </summary>
        public Degree H { get { return Type != eColorType.hslClr ? null : ((HslColor)ColorInfo).H; } }
        public float? S { get { return Type != eColorType.hslClr ? (float?)null : ((HslColor)ColorInfo).S; } }
        public float? L { get { return Type != eColorType.hslClr ? (float?)null : ((HslColor)ColorInfo).L; } }
        #endregion

        /// <summary>
        /// Stays null for colours from CreateFromScRgb, CreateFromHsl and every shortcut property.
        /// It has a public setter, so it can be replaced after creation; Equals compares it but
        /// GetHashCode does not.
        /// </summary>
        public ColorEffect ColorEffect { get; set; }

        #region Constructor

        /// <summary>
        /// Only the static builders in this class call this, and each one sets ColorInfo right
        /// after, so a Color never leaves a builder with ColorInfo unset.
        /// </summary>
        private Color(eColorType type)
        {
            this.type = type;
        }
        #endregion

        #region Create
        /// <summary>
        /// With no effect arguments, params passes an empty array rather than null, so the result
        /// still gets an empty ColorEffect; only an explicit null leaves ColorEffect null. The
        /// pairs are applied in array order through the ColorEffect indexer.
        /// </summary>
        public static Color CreateFromRgb(byte r, byte g, byte b, params MapPair<eColorEffectType, float>[] effects)
        {
            var result = new Color(eColorType.srgbClr);
            result.ColorInfo = RgbColor.Create(r, g, b);
            if (effects != null)
            {
                // A new effect object is made on each call, so colours from this builder never
                // share one ColorEffect instance.
                var colorEffect = ColorEffect.Create();
                foreach (var item in effects)
                {
                    // Every pair must be non-null; the check runs before item.Key is read.
                    Debug.AssertThrow(item != null);
                    colorEffect[item.Key] = item.Value;
                }
                // If a pair check fails partway, the exception leaves the method before the colour
                // is returned, so no half-filled colour escapes.
                result.ColorEffect = colorEffect;
            }
            return result;
        }
        /// <summary>
        /// The scheme shortcut properties use this overload. Because it has no params array, C#
        /// overload resolution prefers it over the public overload for a one-argument call inside
        /// this class, so those colours get a null ColorEffect. A caller outside the class that
        /// writes CreateFromScheme(val) reaches the public overload and gets an empty ColorEffect
        /// instead.
        /// </summary>
        private static Color CreateFromScheme(eSchemeType val)
        {
            var result = new Color(eColorType.schemeClr);
            result.ColorInfo = SchemeColor.Create(val);
            return result;
        }
        /// <summary>
        /// Follows the same steps as CreateFromRgb but stores a scheme value; the effect pairs are
        /// handled the same way, including the empty-array case.
        /// </summary>
        public static Color CreateFromScheme(eSchemeType val, params MapPair<eColorEffectType, float>[] effects)
        {
            var result = new Color(eColorType.schemeClr);
            result.ColorInfo = SchemeColor.Create(val);
            if (effects != null)
            {
                var colorEffect = ColorEffect.Create();
                foreach (var item in effects)
                {
                    Debug.AssertThrow(item != null);
                    colorEffect[item.Key] = item.Value;
                }
                result.ColorEffect = colorEffect;
            }
            return result;
        }
        /// <summary>
        /// Private, so the system shortcut properties below are its only callers; no effects are
        /// attached.
        /// </summary>
        private static Color CreateFromSystem(eSystemType val)
        {
            var result = new Color(eColorType.sysClr);
            result.ColorInfo = SystemColor.Create(val);
            return result;
        }
        /// <summary>
        /// Private, so the preset shortcut properties are its only callers; ColorEffect stays null.
        /// </summary>
        private static Color CreateFromPreset(ePresetType val)
        {
            var result = new Color(eColorType.prstClr);
            result.ColorInfo = PresetColor.Create(val);
            return result;
        }
        /// <summary>
        /// Out-of-range arguments are accepted here because ScRgbColor bounds them; this builder
        /// cannot attach effects.
        /// </summary>
        public static Color CreateFromScRgb(float r, float g, float b)
        {
            var result = new Color(eColorType.scrgbClr);
            result.ColorInfo = ScRgbColor.Create(r, g, b);
            return result;
        }
        /// <summary>
        /// The hue must be non-null (checked in HslColor), saturation and lightness are bounded
        /// there, and ColorEffect stays null.
        /// </summary>
        public static Color CreateFromHsl(Degree h, float s, float l)
        {
            var result = new Color(eColorType.hslClr);
            result.ColorInfo = HslColor.Create(h, s, l);
            return result;
        }
        #endregion

        #region Scheme
        /// <summary>
        /// Each read builds a fresh Color through the private one-argument CreateFromScheme. Two
        /// reads of Accent1 are therefore different objects, yet they compare equal with == or
        /// Equals.
        /// </summary>
        public static Color Accent1 { get { return CreateFromScheme(eSchemeType.accent1); } }
        public static Color Accent2 { get { return CreateFromScheme(eSchemeType.accent2); } }
        public static Color Accent3 { get { return CreateFromScheme(eSchemeType.accent3); } }
        public static Color Accent4 { get { return CreateFromScheme(eSchemeType.accent4); } }
        public static Color Accent5 { get { return CreateFromScheme(eSchemeType.accent5); } }
        public static Color Accent6 { get { return CreateFromScheme(eSchemeType.accent6); } }
        public static Color Bg1 { get { return CreateFromScheme(eSchemeType.bg1); } }
        public static Color Bg2 { get { return CreateFromScheme(eSchemeType.bg2); } }
        public static Color Dk1 { get { return CreateFromScheme(eSchemeType.dk1); } }
        public static Color Dk2 { get { return CreateFromScheme(eSchemeType.dk2); } }
        public static Color FolHlink { get { return CreateFromScheme(eSchemeType.folHlink); } }
        public static Color Hlink { get { return CreateFromScheme(eSchemeType.hlink); } }
        public static Color Lt1 { get { return CreateFromScheme(eSchemeType.lt1); } }
        public static Color Lt2 { get { return CreateFromScheme(eSchemeType.lt2); } }
        public static Color PhClr { get { return CreateFromScheme(eSchemeType.phClr); } }
        public static Color Tx1 { get { return CreateFromScheme(eSchemeType.tx1); } }
        public static Color Tx2 { get { return CreateFromScheme(eSchemeType.tx2); } }
        #endregion

        #region System
        /// <summary>
        /// System shortcuts: each read creates a new sysClr colour with a null ColorEffect.
        /// </summary>
        public static Color _3dDkShadow { get { return CreateFromSystem(eSystemType._3dDkShadow); } }
        public static Color _3dLight { get { return CreateFromSystem(eSystemType._3dLight); } }
        public static Color ActiveBorder { get { return CreateFromSystem(eSystemType.activeBorder); } }
        public static Color ActiveCaption { get { return CreateFromSystem(eSystemType.activeCaption); } }
        public static Color AppWorkspace { get { return CreateFromSystem(eSystemType.appWorkspace); } }
        public static Color Background { get { return CreateFromSystem(eSystemType.background); } }
        public static Color BtnFace { get { return CreateFromSystem(eSystemType.btnFace); } }
        public static Color BtnHighlight { get { return CreateFromSystem(eSystemType.btnHighlight); } }
        public static Color BtnShadow { get { return CreateFromSystem(eSystemType.btnShadow); } }
        public static Color BtnText { get { return CreateFromSystem(eSystemType.btnText); } }
        public static Color CaptionText { get { return CreateFromSystem(eSystemType.captionText); } }
        public static Color GradientActiveCaption { get { return CreateFromSystem(eSystemType.gradientActiveCaption); } }
        public static Color GradientInactiveCaption { get { return CreateFromSystem(eSystemType.gradientInactiveCaption); } }
        public static Color GrayText { get { return CreateFromSystem(eSystemType.grayText); } }
        public static Color Highlight { get { return CreateFromSystem(eSystemType.highlight); } }
        public static Color HighlightText { get { return CreateFromSystem(eSystemType.highlightText); } }
        public static Color HotLight { get { return CreateFromSystem(eSystemType.hotLight); } }
        public static Color InactiveBorder { get { return CreateFromSystem(eSystemType.inactiveBorder); } }
        public static Color InactiveCaption { get { return CreateFromSystem(eSystemType.inactiveCaption); } }
        public static Color InactiveCaptionText { get { return CreateFromSystem(eSystemType.inactiveCaptionText); } }
        public static Color InfoBk { get { return CreateFromSystem(eSystemType.infoBk); } }
        public static Color InfoText { get { return CreateFromSystem(eSystemType.infoText); } }
        public static Color Menu { get { return CreateFromSystem(eSystemType.menu); } }
        public static Color MenuBar { get { return CreateFromSystem(eSystemType.menuBar); } }
        public static Color MenuHighlight { get { return CreateFromSystem(eSystemType.menuHighlight); } }
        public static Color MenuText { get { return CreateFromSystem(eSystemType.menuText); } }
        public static Color ScrollBar { get { return CreateFromSystem(eSystemType.scrollBar); } }
        public static Color Window { get { return CreateFromSystem(eSystemType.window); } }
        public static Color WindowFrame { get { return CreateFromSystem(eSystemType.windowFrame); } }
        public static Color WindowText { get { return CreateFromSystem(eSystemType.windowText); } }
        #endregion

        #region Preset
        /// <summary>
        /// Preset shortcuts: each read returns a new prstClr colour with a null ColorEffect.
        /// </summary>
        public static Color AliceBlue { get { return CreateFromPreset(ePresetType.aliceBlue); } }
        public static Color AntiqueWhite { get { return CreateFromPreset(ePresetType.antiqueWhite); } }
        public static Color Aqua { get { return CreateFromPreset(ePresetType.aqua); } }
        public static Color Aquamarine { get { return CreateFromPreset(ePresetType.aquamarine); } }
        public static Color Azure { get { return CreateFromPreset(ePresetType.azure); } }
        public static Color Beige { get { return CreateFromPreset(ePresetType.beige); } }
        public static Color Bisque { get { return CreateFromPreset(ePresetType.bisque); } }
        public static Color Black { get { return CreateFromPreset(ePresetType.black); } }
        public static Color BlanchedAlmond { get { return CreateFromPreset(ePresetType.blanchedAlmond); } }
        public static Color Blue { get { return CreateFromPreset(ePresetType.blue); } }
        public static Color BlueViolet { get { return CreateFromPreset(ePresetType.blueViolet); } }
        public static Color Brown { get { return CreateFromPreset(ePresetType.brown); } }
        public static Color BurlyWood { get { return CreateFromPreset(ePresetType.burlyWood); } }
        public static Color CadetBlue { get { return CreateFromPreset(ePresetType.cadetBlue); } }
        public static Color Chocolate { get { return CreateFromPreset(ePresetType.chocolate); } }
        public static Color Coral { get { return CreateFromPreset(ePresetType.coral); } }
        public static Color CornflowerBlue { get { return CreateFromPreset(ePresetType.cornflowerBlue); } }
        public static Color Cornsilk { get { return CreateFromPreset(ePresetType.cornsilk); } }
        public static Color Crimson { get { return CreateFromPreset(ePresetType.crimson); } }
        public static Color Cyan { get { return CreateFromPreset(ePresetType.cyan); } }
        public static Color DeepPink { get { return CreateFromPreset(ePresetType.deepPink); } }
        public static Color DeepSkyBlue { get { return CreateFromPreset(ePresetType.deepSkyBlue); } }
        public static Color DimGray { get { return CreateFromPreset(ePresetType.dimGray); } }
        public static Color DkBlue { get { return CreateFromPreset(ePresetType.dkBlue); } }
        public static Color DkCyan { get { return CreateFromPreset(ePresetType.dkCyan); } }
        public static Color DkGoldenrod { get { return CreateFromPreset(ePresetType.dkGoldenrod); } }
        public static Color DkGray { get { return CreateFromPreset(ePresetType.dkGray); } }
        public static Color DkGreen { get { return CreateFromPreset(ePresetType.dkGreen); } }
        public static Color DkKhaki { get { return CreateFromPreset(ePresetType.dkKhaki); } }
        public static Color DkMagenta { get { return CreateFromPreset(ePresetType.dkMagenta); } }
        public static Color DkOliveGreen { get { return CreateFromPreset(ePresetType.dkOliveGreen); } }
        public static Color DkOrange { get { return CreateFromPreset(ePresetType.dkOrange); } }
        public static Color DkOrchid { get { return CreateFromPreset(ePresetType.dkOrchid); } }
        public static Color DkRed { get { return CreateFromPreset(ePresetType.dkRed); } }
        public static Color DkSalmon { get { return CreateFromPreset(ePresetType.dkSalmon); } }
        public static Color DkSeaGreen { get { return CreateFromPreset(ePresetType.dkSeaGreen); } }
        public static Color DkSlateBlue { get { return CreateFromPreset(ePresetType.dkSlateBlue); } }
        public static Color DkSlateGray { get { return CreateFromPreset(ePresetType.dkSlateGray); } }
        public static Color DkTurquoise { get { return CreateFromPreset(ePresetType.dkTurquoise); } }
        public static Color DkViolet { get { return CreateFromPreset(ePresetType.dkViolet); } }
        public static Color DodgerBlue { get { return CreateFromPreset(ePresetType.dodgerBlue); } }
        public static Color Firebrick { get { return CreateFromPreset(ePresetType.firebrick); } }
        public static Color FloralWhite { get { return CreateFromPreset(ePresetType.floralWhite); } }
        public static Color ForestGreen { get { return CreateFromPreset(ePresetType.forestGreen); } }
        public static Color Fuchsia { get { return CreateFromPreset(ePresetType.fuchsia); } }
        public static Color Gainsboro { get { return CreateFromPreset(ePresetType.gainsboro); } }
        public static Color GhostWhite { get { return CreateFromPreset(ePresetType.ghostWhite); } }
        public static Color Gold { get { return CreateFromPreset(ePresetType.gold); } }
        public static Color Goldenrod { get { return CreateFromPreset(ePresetType.goldenrod); } }
        public static Color Gray { get { return CreateFromPreset(ePresetType.gray); } }
        public static Color Green { get { return CreateFromPreset(ePresetType.green); } }
        public static Color GreenYellow { get { return CreateFromPreset(ePresetType.greenYellow); } }
        public static Color Honeydew { get { return CreateFromPreset(ePresetType.honeydew); } }
        public static Color HotPink { get { return CreateFromPreset(ePresetType.hotPink); } }
        public static Color IindianRed { get { return CreateFromPreset(ePresetType.indianRed); } }
        public static Color Indigo { get { return CreateFromPreset(ePresetType.indigo); } }
        public static Color Ivory { get { return CreateFromPreset(ePresetType.ivory); } }
        public static Color Khaki { get { return CreateFromPreset(ePresetType.khaki); } }
        public static Color Lavender { get { return CreateFromPreset(ePresetType.lavender); } }
        public static Color LavenderBlush { get { return CreateFromPreset(ePresetType.lavenderBlush); } }
        public static Color LawnGreen { get { return CreateFromPreset(ePresetType.lawnGreen); } }
        public static Color LemonChiffon { get { return CreateFromPreset(ePresetType.lemonChiffon); } }
        public static Color Lime { get { return CreateFromPreset(ePresetType.lime); } }
        public static Color LimeGreen { get { return CreateFromPreset(ePresetType.limeGreen); } }
        public static Color Linen { get { return CreateFromPreset(ePresetType.linen); } }
        public static Color LtBlue { get { return CreateFromPreset(ePresetType.ltBlue); } }
        public static Color LtCoral { get { return CreateFromPreset(ePresetType.ltCoral); } }
        public static Color LtCyan { get { return CreateFromPreset(ePresetType.ltCyan); } }
        public static Color LtGoldenrodYellow { get { return CreateFromPreset(ePresetType.ltGoldenrodYellow); } }
        public static Color LtGray { get { return CreateFromPreset(ePresetType.ltGray); } }
        public static Color LtGreen { get { return CreateFromPreset(ePresetType.ltGreen); } }
        public static Color LtPink { get { return CreateFromPreset(ePresetType.ltPink); } }
        public static Color LtSalmon { get { return CreateFromPreset(ePresetType.ltSalmon); } }
        public static Color LtSeaGreen { get { return CreateFromPreset(ePresetType.ltSeaGreen); } }
        public static Color LtSkyBlue { get { return CreateFromPreset(ePresetType.ltSkyBlue); } }
        public static Color LtSlateGray { get { return CreateFromPreset(ePresetType.ltSlateGray); } }
        public static Color LtSteelBlue { get { return CreateFromPreset(ePresetType.ltSteelBlue); } }
        public static Color LtYellow { get { return CreateFromPreset(ePresetType.ltYellow); } }
        public static Color Magenta { get { return CreateFromPreset(ePresetType.magenta); } }
        public static Color Maroon { get { return CreateFromPreset(ePresetType.maroon); } }
        public static Color MedAquamarine { get { return CreateFromPreset(ePresetType.medAquamarine); } }
        public static Color MedBlue { get { return CreateFromPreset(ePresetType.medBlue); } }
        public static Color MedOrchid { get { return CreateFromPreset(ePresetType.medOrchid); } }
        public static Color MedPurple { get { return CreateFromPreset(ePresetType.medPurple); } }
        public static Color MedSeaGreen { get { return CreateFromPreset(ePresetType.medSeaGreen); } }
        public static Color MedSlateBlue { get { return CreateFromPreset(ePresetType.medSlateBlue); } }
        public static Color MedSpringGreen { get { return CreateFromPreset(ePresetType.medSpringGreen); } }
        public static Color MedTurquoise { get { return CreateFromPreset(ePresetType.medTurquoise); } }
        public static Color MedVioletRed { get { return CreateFromPreset(ePresetType.medVioletRed); } }
        public static Color MidnightBlue { get { return CreateFromPreset(ePresetType.midnightBlue); } }
        public static Color MintCream { get { return CreateFromPreset(ePresetType.mintCream); } }
        public static Color MistyRose { get { return CreateFromPreset(ePresetType.mistyRose); } }
        public static Color Moccasin { get { return CreateFromPreset(ePresetType.moccasin); } }
        public static Color NavajoWhite { get { return CreateFromPreset(ePresetType.navajoWhite); } }
        public static Color Navy { get { return CreateFromPreset(ePresetType.navy); } }
        public static Color OldLace { get { return CreateFromPreset(ePresetType.oldLace); } }
        public static Color Olive { get { return CreateFromPreset(ePresetType.olive); } }
        public static Color OliveDrab { get { return CreateFromPreset(ePresetType.oliveDrab); } }
        public static Color Orange { get { return CreateFromPreset(ePresetType.orange); } }
        public static Color OrangeRed { get { return CreateFromPreset(ePresetType.orangeRed); } }
        public static Color Orchid { get { return CreateFromPreset(ePresetType.orchid); } }
        public static Color PaleGoldenrod { get { return CreateFromPreset(ePresetType.paleGoldenrod); } }
        public static Color PaleGreen { get { return CreateFromPreset(ePresetType.paleGreen); } }
        public static Color PaleTurquoise { get { return CreateFromPreset(ePresetType.paleTurquoise); } }
        public static Color PaleVioletRed { get { return CreateFromPreset(ePresetType.paleVioletRed); } }
        public static Color PapayaWhip { get { return CreateFromPreset(ePresetType.papayaWhip); } }
        public static Color PeachPuff { get { return CreateFromPreset(ePresetType.peachPuff); } }
        public static Color Peru { get { return CreateFromPreset(ePresetType.peru); } }
        public static Color Pink { get { return CreateFromPreset(ePresetType.pink); } }
        public static Color Plum { get { return CreateFromPreset(ePresetType.plum); } }
        public static Color PowderBlue { get { return CreateFromPreset(ePresetType.powderBlue); } }
        public static Color Purple { get { return CreateFromPreset(ePresetType.purple); } }
        public static Color Red { get { return CreateFromPreset(ePresetType.red); } }
        public static Color RosyBrown { get { return CreateFromPreset(ePresetType.rosyBrown); } }
        public static Color RoyalBlue { get { return CreateFromPreset(ePresetType.royalBlue); } }
        public static Color SaddleBrown { get { return CreateFromPreset(ePresetType.saddleBrown); } }
        public static Color Salmon { get { return CreateFromPreset(ePresetType.salmon); } }
        public static Color SandyBrown { get { return CreateFromPreset(ePresetType.sandyBrown); } }
        public static Color SeaGreen { get { return CreateFromPreset(ePresetType.seaGreen); } }
        public static Color SeaShell { get { return CreateFromPreset(ePresetType.seaShell); } }
        public static Color Sienna { get { return CreateFromPreset(ePresetType.sienna); } }
        public static Color Silver { get { return CreateFromPreset(ePresetType.silver); } }
        public static Color SkyBlue { get { return CreateFromPreset(ePresetType.skyBlue); } }
        public static Color SlateBlue { get { return CreateFromPreset(ePresetType.slateBlue); } }
        public static Color SlateGray { get { return CreateFromPreset(ePresetType.slateGray); } }
        public static Color Snow { get { return CreateFromPreset(ePresetType.snow); } }
        public static Color SpringGreen { get { return CreateFromPreset(ePresetType.springGreen); } }
        public static Color SteelBlue { get { return CreateFromPreset(ePresetType.steelBlue); } }
        public static Color Tan { get { return CreateFromPreset(ePresetType.tan); } }
        public static Color Teal { get { return CreateFromPreset(ePresetType.teal); } }
        public static Color Thistle { get { return CreateFromPreset(ePresetType.thistle); } }
        public static Color Tomato { get { return CreateFromPreset(ePresetType.tomato); } }
        public static Color Turquoise { get { return CreateFromPreset(ePresetType.turquoise); } }
        public static Color Violet { get { return CreateFromPreset(ePresetType.violet); } }
        public static Color Wheat { get { return CreateFromPreset(ePresetType.wheat); } }
        public static Color White { get { return CreateFromPreset(ePresetType.white); } }
        public static Color WhiteSmoke { get { return CreateFromPreset(ePresetType.whiteSmoke); } }
        public static Color Yellow { get { return CreateFromPreset(ePresetType.yellow); } }
        public static Color YellowGreen { get { return CreateFromPreset(ePresetType.yellowGreen); } }
        #endregion

        #region Operator
        /// <summary>
        /// Compares the kind first, then the effect, then only the values that belong to that kind.
        /// </summary>
        public override bool Equals(object obj)
        {
            // obj is typed as object, so this is a reference null test and does not recurse into
            // Color's == operator.
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Color is sealed, so this only rejects objects that are not Colors; after it, the
            // as-cast below cannot yield null.
            if (GetType() != obj.GetType())
            {
                return false;
            }

            var objValue = obj as Color;
            if (Type != objValue.Type)
            {
                return false;
            }
            // A null ColorEffect never equals a non-null one, even an empty one. So
            // CreateFromRgb(1, 2, 3) and a copy whose ColorEffect was later set to null compare
            // unequal.
            if (ColorEffect == null && objValue.ColorEffect != null)
            {
                return false;
            }
            if (ColorEffect != null && objValue.ColorEffect == null)
            {
                return false;
            }
            // Both effects are non-null at this point; they are compared with the ColorEffect
            // type's own != operator.
            if (ColorEffect != null && ColorEffect != objValue.ColorEffect)
            {
                return false;
            }

            // Both colours have the same kind here, so each per-kind getter returns a value on
            // both sides and the lifted comparisons never see null.
            switch (type)
            {
                case eColorType.srgbClr:
                {
                    // The byte? channels are widened to int? before comparing; (10, 20, 30)
                    // against (10, 20, 31) fails only on B.
                    return (int?)R == (int?)objValue.R && (int?)G == (int?)objValue.G && (int?)B == (int?)objValue.B;
                }
                case eColorType.schemeClr:
                {
                    return SchemeValue == objValue.SchemeValue;
                }
                case eColorType.sysClr:
                {
                    return SystemValue == objValue.SystemValue;
                }
                case eColorType.prstClr:
                {
                    return PresetValue == objValue.PresetValue;
                }
                case eColorType.scrgbClr:
                {
                    // Float channels are compared exactly, using the values after bounding at
                    // creation.
                    return ScR == objValue.ScR && ScG == objValue.ScG && ScB == objValue.ScB;
                }
                case eColorType.hslClr:
                {
                    // The hue uses == on Degree, while S and L use lifted float equality.
                    return H == objValue.H && S == objValue.S && L == objValue.L;
                }
            }
            // Reached only for a type value outside the six handled kinds.
            return false;
        }
        /// <summary>
        /// ReferenceEquals avoids calling this operator recursively. It gives true when both sides
        /// are null or the same object, and false when only the left side is null.
        /// </summary>
        public static bool operator ==(Color left, Color right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }
            if (ReferenceEquals(left, null))
            {
                return false;
            }
            // A null right side reaches Equals, which returns false for it.
            return left.Equals(right);
        }
        /// <summary>
        /// Defined through ==, so the two operators always give opposite answers.
        /// </summary>
        public static bool operator !=(Color left, Color right)
        {
            return !(left == right);
        }
        /// <summary>
        /// This combines the kind with its discrete value, so two colours that are Equals always
        /// have the same hash code.
        /// </summary>
        public override int GetHashCode()
        {
            // unchecked lets the repeated multiply-by-31 wrap around instead of throwing in a
            // checked build.
            unchecked
            {
                // Starts from the kind's enum number; the default numbering makes srgbClr 0 and
                // hslClr 5.
                int hash = (int)type;
                // Nullable GetHashCode gives 0 when empty and the byte value otherwise. For
                // CreateFromRgb(1, 2, 3) the hash runs 0, 1, 33, 1026 and, after the three empty
                // enum slots, ends at 30565566.
                hash = hash * 31 + R.GetHashCode();
                hash = hash * 31 + G.GetHashCode();
                hash = hash * 31 + B.GetHashCode();
                // Scheme, system and preset values are mixed in for all kinds but hold a value
                // only for their own kind. scRGB and HSL values and ColorEffect are left out, so
                // every scrgbClr colour hashes to the same number, and so does every hslClr
                // colour.
                hash = hash * 31 + SchemeValue.GetHashCode();
                hash = hash * 31 + SystemValue.GetHashCode();
                hash = hash * 31 + PresetValue.GetHashCode();
                return hash;
            }
        }
        #endregion
    }
}
