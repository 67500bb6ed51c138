/*
 * Holds a shape's settable visual parts, which are the transformation, black-and-white mode,
 * brush, pen, effects and geometry, each null until set. Disposing it releases image brushes it
 * holds, either as the brush itself or inside a fill-overlay effect; the pen is not touched.
 */
using System;
using Talretec.Base.Type;

namespace Talretec.Model.Drawing
{
    // Shape Properties
    public sealed class ShapeProperty : IDisposable
    {
        private ShapeProperty() { }

        // xfrm
        public Transformation Transformation
        {
            get;
            set;
        }


        // ShapeStyle
        public eBWMode? BWMode
        {
            get;
            set;
        }
        public Brush Brush
        {
            get;
            set;
        }
        public Pen Pen
        {
            get;
            set;
        }
        public Effects Effects
        {
            get;
            set;
        }

        // GeomtryProperty
        public Geometry Geometry
        {
            get;
            set;
        }


        public static ShapeProperty Create()
        {
            return new ShapeProperty();
        }


        public void Dispose()
        {
            if (Brush != null && Brush is ImageBrush)
                (Brush as ImageBrush).Dispose();

            if (Effects != null)
            {
                // The as cast gives null when the entry is not a FillOverlay, and then nothing
                // more is disposed.
                FillOverlay fillOverlay = Effects[eEffectType.fillOverlay] as FillOverlay;
                if (fillOverlay != null)
                {
                    ImageBrush imageBrush = fillOverlay.Brush as ImageBrush;
                    if (imageBrush != null)
                        imageBrush.Dispose();
                }
            }
        }
    }
}
