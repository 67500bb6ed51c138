/*
 * Converts between logical units and centimetres or millimetres using one fixed scale. It also
 * groups integer constants for brush, gradient, pen, alignment, text-fit and gradient-target kinds
 * in nested classes. The conversions are pure arithmetic on the static scale field, and each
 * To/From pair undoes the other.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using TalretecParameterSetModule;
using Hsl.Actor.Workspace;
using Hsl.Controls;
using Hsl.Controls.Widget;
using HslAppModule;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;

namespace Hsl.Actor
{
    public static class HslActorUtil
    {
        public static double LogicalToCm(double logical)
        {
            // Example: with the scale field at 914400, a logical value of 914400 gives 2.5396825
            // cm, and CmToLogical(2.5396825) gives 914400 back.
            return logical * 2.5396825 / m_dUserDPI;
        }

        public static double CmToLogical(double cm)
        {
            return cm * m_dUserDPI / 2.5396825;
        }

        /// <summary>
        /// The factor is ten times the centimetre factor, so the millimetre result is ten times
        /// LogicalToCm of the same input.
        /// </summary>
        public static double LogicalToMm(double logical)
        {
            return logical * 25.396825 / m_dUserDPI;
        }

        public static double MmToLogical(double mm)
        {
            return mm * m_dUserDPI / 25.396825;
        }

        /// <summary>
        /// Shared scale for all four conversions. It is private and is not assigned anywhere in
        /// this class, so every conversion uses this value.
        /// </summary>
        static double m_dUserDPI = 914400;

        /// <summary>
        /// These are plain int constants rather than an enum, so they can be passed wherever an int
        /// code is expected. Each group starts numbering at 0.
        /// </summary>
        public class BRUSH_TYPE
        {
            public const int Empty = 0;
            public const int Solid = 1;
            public const int Gradient = 2;
            public const int Image = 3;
            public const int Hatch = 4;
            public const int Group = 5;
            public const int Background = 6;
        };

        public class GRADIENT_STYLE
        {
            public const int Linear = 0;
            public const int Radial = 1;
            public const int Rectangular = 2;
        };

        public class PEN_TYPE
        {
            public const int Empty = 0;
            public const int Solid = 1;
            public const int Gradient = 2;
        };

        /// <summary>
        /// Horizontal codes run from 0 to 4. VAlign below reuses 0 to 2 for a different meaning, so
        /// the two must not be mixed.
        /// </summary>
        public class HAlign
        {
            public const int AlignmentLeft = 0;
            public const int AlignmentCenter = 1;
            public const int AlignmentRight = 2;
            public const int AlignmentBoth = 3;
            public const int AlignmentDistribution = 4;
        };

        public class VAlign
        {
            public const int AlignmentTop = 0;
            public const int AlignmentMid = 1;
            public const int AlignmentBottom = 2;
        };

        public class FitTextType
        {
            public const int FitTextTypeNoAutoFit = 0;
            public const int FitTextTypeOverflow = 1;
            public const int FitTextTypeAutoFit = 2;
        };

        public class GradientTarget
        {
            public const int ShapeSurface = 0;
            public const int ShapeLine = 1;
            public const int SlideBackground = 2;
        };
    }
}
