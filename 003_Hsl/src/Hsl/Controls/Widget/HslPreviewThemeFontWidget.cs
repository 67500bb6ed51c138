/*
 * Draws a theme-font preview as two dashed white boxes. A title line in MajorFontName is centered
 * in the upper box, and two bulleted body lines in MinorFontName sit in the lower box. Type
 * chooses the script of the sample words and, for Complex, a right-to-left layout. The UI culture
 * reported by the engine decides whether each sample comes from a localized resource or a fixed
 * literal. The box layout is derived from Bounds on the first render and cached in TitleRect and
 * BodyRect for later renders.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

using Talretec.Controls;
using Talretec.Controls.Widgets;


namespace Hsl.Controls.Widget
{
    /// <summary>
    /// Font
    /// </summary>
    public class HslPreviewThemeFontWidget : Talretec.Controls.Widgets.OwnerDrawWidget
    {
        #region Constructor

        public HslPreviewThemeFontWidget(Engine engine)
            : base(engine)
        {
        }

        #endregion Constructor

        /// <summary>
        /// The field is static, so one font size is shared by every instance and by both text
        /// blocks.
        /// </summary>
        private static int m_FontSize = 12;

        #region property

        public LanguageType Type { get; set; }

        public string MajorFontName { get; set; }

        public string MinorFontName { get; set; }

        private Rect TitleRect = new Rect(0, 0, 0, 0);

        private Rect BodyRect = new Rect(0, 0, 0, 0);

        #endregion property

        protected override void OnRender(DrawingContext dc)
        {
            // The layout is recomputed only while a rectangle has zero width or height. Once both
            // are set, later changes to Bounds do not move them.
            if (TitleRect.Width == 0 || TitleRect.Height == 0 || BodyRect.Width == 0 || BodyRect.Height == 0)
            {
                InitRect();
            }

            // Guidelines at the widget edges, half a unit outside, snap the 1-unit dashed borders
            // to device pixels. They apply to everything drawn until Pop.
            GuidelineSet guideLineSet = new GuidelineSet();
            guideLineSet.GuidelinesX.Add(Bounds.Left - 0.5);
            guideLineSet.GuidelinesY.Add(Bounds.Top - 0.5);
            guideLineSet.GuidelinesX.Add(Bounds.Right + 0.5);
            guideLineSet.GuidelinesY.Add(Bounds.Bottom + 0.5);
            dc.PushGuidelineSet(guideLineSet);

            DrawRect(dc, TitleRect);
            DrawMajorFont(dc);
            DrawRect(dc, BodyRect);
            DrawMinorFont(dc);

            dc.Pop();
        }

        /// <summary>
        /// With Bounds 0,0,200,100, the title is at 6,3 sized 188x25 and the body is at 6,30 sized
        /// 188x67, which leaves 3 units below. Bounds narrower than 12 or shorter than 33 give a
        /// negative size, which Rect rejects with an exception.
        /// </summary>
        private void InitRect()
        {
            TitleRect = new Rect();
            TitleRect = Bounds;
            TitleRect.X += 6;
            TitleRect.Y += 3;
            TitleRect.Width = TitleRect.Width - 12;
            TitleRect.Height = 25;

            BodyRect = new Rect();
            BodyRect = TitleRect;
            BodyRect.Y = BodyRect.Bottom + 2;
            BodyRect.Height = Bounds.Height - TitleRect.Height - 3 - 2 - 3;
        }

        private void DrawRect(DrawingContext dc, Rect rect)
        {
            Pen boundsPen = new Pen(Brushes.Black, 1);
            boundsPen.DashStyle = DashStyles.Dash;
            dc.DrawRectangle(Brushes.White, boundsPen, rect);
        }

        private void DrawMajorFont(DrawingContext dc)
        {
            string titleText = GetMajorFontString();
            if (string.IsNullOrEmpty(titleText))
                return;

            FlowDirection direction = FlowDirection.LeftToRight;
            if (Type == LanguageType.Complex)
            {
                direction = FlowDirection.RightToLeft;
            }

            CultureInfo culture = new CultureInfo("en-us");
            FormattedText formattedTextMaj = new FormattedText(titleText, culture, direction, new Typeface(MajorFontName), m_FontSize, Brushes.Black, CoordinateUtil.PixelsPerDip);

            Point centerPoint = new Point(TitleRect.Left + TitleRect.Width / 2, TitleRect.Top + TitleRect.Height / 2);

            // Centers the text in TitleRect using its measured width and height. For example, a
            // center of 100,15.5 and a text 40 wide give an origin x of 80.
            Point originPoint = new Point(centerPoint.X - formattedTextMaj.WidthIncludingTrailingWhitespace / 2, centerPoint.Y - formattedTextMaj.Height / 2);
            if (Type == LanguageType.Complex)
            {
                // With RightToLeft flow, FormattedText extends leftward from its origin, so the
                // origin sits at the right end of the text. The same example gives x 120.
                originPoint = new Point(centerPoint.X + formattedTextMaj.WidthIncludingTrailingWhitespace / 2, centerPoint.Y - formattedTextMaj.Height / 2);
            }

            dc.DrawText(formattedTextMaj, originPoint);
        }

        private void DrawMinorFont(DrawingContext dc)
        {
            string bodyText = GetMinorFontString();
            if (string.IsNullOrEmpty(bodyText))
                return;

            // Left-to-right body text starts 5 units in from the top-left corner of the body.
            Point originPoint = BodyRect.TopLeft;
            originPoint.X += 5;
            originPoint.Y += 5;

            FlowDirection direction = FlowDirection.LeftToRight;
            if (Type == LanguageType.Complex)
            {
                direction = FlowDirection.RightToLeft;
                // Right-to-left body text is anchored 5 units in from the right edge, at the
                // body's top edge. This point replaces the one set above, so the 5-unit downward
                // shift is not applied.
                originPoint = BodyRect.TopRight;
                originPoint.X -= 5;
            }

            CultureInfo culture = new CultureInfo("en-us");
            // Body text is drawn in mid-gray, while the title uses black.
            SolidColorBrush notSelectedBrush = new SolidColorBrush(System.Windows.Media.Color.FromRgb((byte)137, (byte)137, (byte)137));
            FormattedText formattedTextMin = new FormattedText(bodyText, culture, direction, new Typeface(MinorFontName), m_FontSize, notSelectedBrush, CoordinateUtil.PixelsPerDip);

            dc.DrawText(formattedTextMin, originPoint);
        }

        /// <summary>
        /// Returns null only for a Type outside the three enum values. In that case DrawMajorFont
        /// draws nothing.
        /// </summary>
        private string GetMajorFontString()
        {
            string major = null;
            switch (Type)
            {
                case LanguageType.EastAsian:
                    {
                        // 제목
                        var cultureName = Engine.Framework.GetCulture();
                        // For the East Asian sample, UI cultures in this Latin list get the fixed
                        // Korean literal. Any other culture gets the localized resource string.
                        bool b_IsLatin = cultureName == "en-US" || cultureName == "de-DE" || cultureName == "pt-PT" || cultureName == "ru-RU" || cultureName == "es-ES" || cultureName == "pt-BR";
                        if (b_IsLatin)
                        {
                            major = "제목";
                        }
                        else
                        {
                            major = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanTitle");
                        }
                    }
                    break;
                case LanguageType.Latin:
                    {
                        // TITLE
                        var cultureName = Engine.Framework.GetCulture();
                        // For the Latin sample, the four East Asian UI cultures get the fixed
                        // English word, and all others get the resource string.
                        bool b_IsEastAsian = cultureName == "ko-KR" || cultureName == "ja-JP" || cultureName == "zh-TW" || cultureName == "zh-CN";
                        if (b_IsEastAsian)
                        {
                            major = "TITLE";
                        }
                        else
                        {
                            major = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinTitle");
                        }
                    }
                    break;
                case LanguageType.Complex:
                    {
                        // العنوان
                        var cultureName = Engine.Framework.GetCulture();
                        // The complex-script sample uses the resource only for the ar-SA and fa-IR
                        // UI cultures. All others get the fixed Arabic literal.
                        if (cultureName == "ar-SA" || cultureName == "fa-IR")
                        {
                            major = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexTitle");
                        }
                        else
                        {
                            major = "العنوان";
                        }
                    }
                    break;
                default:
                    break;
            }

            return major;
        }

        /// <summary>
        /// Builds two bulleted lines from the same sample word. The bullets and separators are
        /// always present, so the result is never null or empty and DrawMinorFont's empty check
        /// never skips drawing.
        /// </summary>
        private string GetMinorFontString()
        {
            string firstLineText = null;
            string secondLineText = null;
            string keyDot = null;
            switch (Type)
            {
                case LanguageType.EastAsian:
                    {
                        // 본문
                        var cultureName = Engine.Framework.GetCulture();
                        // Unlike the title, the body sample takes the resource for the four East
                        // Asian UI cultures and the literal for the rest.
                        bool b_IsEastAsian = cultureName == "ko-KR" || cultureName == "ja-JP" || cultureName == "zh-TW" || cultureName == "zh-CN";
                        if (b_IsEastAsian)
                        {
                            firstLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanBody");
                            secondLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewKoreanBody");
                        }
                        else
                        {
                            firstLineText = "본문";
                            secondLineText = "본문";
                        }
                    }
                    break;
                case LanguageType.Latin:
                    {
                        // body
                        var cultureName = Engine.Framework.GetCulture();
                        // Likewise, the Latin body takes the resource only for the six Latin UI
                        // cultures.
                        bool b_IsLatin = cultureName == "en-US" || cultureName == "de-DE" || cultureName == "pt-PT" || cultureName == "ru-RU" || cultureName == "es-ES" || cultureName == "pt-BR";
                        if (b_IsLatin)
                        {
                            firstLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinBody");
                            secondLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewLatinBody");
                        }
                        else
                        {
                            firstLineText = "body";
                            secondLineText = "body";
                        }
                    }
                    break;
                case LanguageType.Complex:
                    {
                        // النص
                        var cultureName = Engine.Framework.GetCulture();
                        if (cultureName == "ar-SA" || cultureName == "fa-IR")
                        {
                            firstLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexBody");
                            secondLineText = Engine.StringManager.GetString("IDS_ThemeFontPreviewComplexBody");
                        }
                        else
                        {
                            firstLineText = "النص";
                            secondLineText = "النص";
                        }
                    }
                    break;
                default:
                    break;
            }

            // U+2022 is the bullet character.
            keyDot = string.Format("{0}", '\x2022');

            // A Latin sample outside those cultures yields "• body \n• body". An unmatched Type
            // formats its nulls as empty, which gives just two bullets.
            string bodyText = string.Format("{0} {1} \n{2} {3}", keyDot, firstLineText, keyDot, secondLineText);

            return bodyText;
        }

        #region Inner Enum
        public enum LanguageType
        {
            EastAsian,
            Latin,
            Complex
        }

        #endregion Inner Enum
    }
}
