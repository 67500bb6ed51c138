/*
 * Describes a line. It has a brush, optional thickness, dash, compound, cap, join and miter-limit
 * settings, start and end arrow settings, and a pen alignment. Optional values stay null until
 * set. Create() gives a pen with everything null. Create(color, thickness) adds a solid brush of
 * that color and sets the thickness.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Pen Object
    public sealed class Pen
    {
        private Brush brush;
        public Brush Brush
        {
            get { return brush; }
            set
            {
                // Null clears the brush; otherwise only gradient, hatch, solid and empty brush
                // types pass the assertion.
                Debug.AssertThrow(value == null || value != null &&
                    (value.Type == eBrushType.gradient || value.Type == eBrushType.hatch || value.Type == eBrushType.solid || value.Type == eBrushType.empty),
                    ErrorCode.InvalidArg);

                brush = value;
            }
        }

        // Attribute
        public int? Thickness
        {
            get;
            set;
        }
        public eDashStyle? DashStyle
        {
            get;
            set;
        }
        public eCompoundStyle? CompoundStyle
        {
            get;
            set;
        }
        public eLineCapStyle? LineCapStyle
        {
            get;
            set;
        }
        public eLineJoinStyle? LineJoinStyle
        {
            get;
            set;
        }
        public float? MiterLimit
        {
            get;
            set;
        }

        // Head(Start) Arrow
        public eArrowStyle? StartArrowStyle
        {
            get;
            set;
        }
        public eArrowWidthStyle? StartArrowWidthStyle
        {
            get;
            set;
        }
        /// <summary>
        /// The length setting is typed with the width enum, as is LastArrowLengthStyle.
        /// </summary>
        public eArrowWidthStyle? StartArrowLengthStyle
        {
            get;
            set;
        }


        // Tail(Last) Arrow
        public eArrowStyle? LastArrowStyle
        {
            get;
            set;
        }
        public eArrowWidthStyle? LastArrowWidthStyle
        {
            get;
            set;
        }
        public eArrowWidthStyle? LastArrowLengthStyle
        {
            get;
            set;
        }

        // Except Version1
        public ePenAlignStyle? PenAlignStyle
        {
            get;
            set;
        }

        private Pen() { }

        public static Pen Create()
        {
            return new Pen();
        }

        public static Pen Create(Color color, int thickness)
        {
            Pen pen = Create();
            // Assigning through the Brush setter applies its type check to the new solid brush.
            pen.Brush = SolidBrush.Create(color);
            pen.Thickness = thickness;

            return pen;
        }
    }
}
