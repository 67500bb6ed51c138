/*
 * Static conversions between logical units and centimetres or millimetres, plus constant tables
 * for text fitting, brush, gradient, pen and alignment kinds. All four conversions share one
 * scale, m_dUserDPI, and each to/from pair is the inverse of the other up to floating-point
 * rounding.
 */
namespace Hword.Actor
{
    /// <summary>
    /// 유틸리티
    /// </summary>
    public static class ActorUtil
    {
        #region CoordinateConversion

        /// <summary>
        /// Under these formulas, 914400 logical units equal 2.5396825 cm; changing this field
        /// rescales all four conversions at once.
        /// </summary>
        private static double m_dUserDPI = 914400.0;

        public static double LogicalToCm(double logical)
        {
            // Example: 457200 logical units give 457200 × 2.5396825 / 914400 = 1.26984125 cm.
            return logical * 2.5396825 / ActorUtil.m_dUserDPI;
        }

        public static double CmToLogical(double cm)
        {
            // The inverse of LogicalToCm: 1.26984125 cm gives back 457200.
            return cm * ActorUtil.m_dUserDPI / 2.5396825;
        }

        public static double LogicalToMm(double logical)
        {
            // Uses ten times the centimetre factor, so 914400 logical units give 25.396825 mm.
            return logical * 25.396825 / ActorUtil.m_dUserDPI;
        }

        public static double MmToLogical(double mm)
        {
            return mm * ActorUtil.m_dUserDPI / 25.396825;
        }

        #endregion CoordinateConversion

        /// <summary>
        /// FitText를 지원하는지 안 하는지..
        /// </summary>
        public class FitTextType
        {
            public const int FitTextTypeNoAutoFit = 0;
            public const int FitTextTypeOverflow = 1;
            public const int FitTextTypeAutoFit = 2;
        }

        /// <summary>
        /// 브러시의 종류별 상수값
        /// </summary>
        public static class BRUSH_TYPE
        {
            public const int Empty = 0;
            public const int Solid = 1;
            public const int Gradient = 2;
            public const int Image = 3;
            public const int Hatch = 4;
            public const int Group = 5;
            public const int Background = 6;
        }

        /// <summary>
        /// 그라디언트의 스타일별 상수값
        /// </summary>
        public static class GRADIENT_STYLE
        {
            public const int Linear = 0;
            public const int Radial = 1;
            public const int Rectangular = 2;
        }

        /// <summary>
        /// 그라디언트의 대상별 상수값
        /// </summary>
        public static class GradientTarget
        {
            public const int ShapeSurface = 0;	// 도형 바탕
            public const int ShapeLine = 1;	// 도형 외곽선
            public const int SlideBackground = 2;	// 용지 배경
        }

        /// <summary>
        /// 수평 정렬 상수값
        /// </summary>
        public static class HAlign
        {
            public const int AlignmentLeft = 0x00000000;
            public const int AlignmentCenter = 0x00000001;
            public const int AlignmentRight = 0x00000002;
            public const int AlignmentBoth = 0x00000003;
            public const int AlignmentDistribution = 0x00000004;
        }

        /// <summary>
        /// 대쉬 타입
        /// </summary>
        public static class PEN_TYPE
        {
            public const int Empty = 0;
            public const int Solid = 1;
            public const int Gradient = 2;
        }

        /// <summary>
        /// 수직 정렬
        /// </summary>
        public static class VAlign
        {
            public const int AlignmentTop = 0x00000000;
            public const int AlignmentMid = 0x00000001;
            public const int AlignmentBottom = 0x00000002;
        }
    }
}
