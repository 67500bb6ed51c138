/*
 * Scales coordinates and sizes from one rectangle's space to another's and rounds them to whole
 * numbers. X and Width use the width ratio, Y and Height use the height ratio, and none of them
 * adds an offset.
 */
namespace Lannelia.AlbumMaker.Util
{
    using System;

    using Talretec.Base.Type;

    public class MatrixConverter
    {
        private double originWidth;

        private double originHeight;

        private double targetWidth;

        private double targetHeight;

        public MatrixConverter(double originWidth, double originHeight, double targetWidth, double targetHeight)
        {
            // All four sizes are asserted positive, since each method divides by an origin size.
            Debug.AssertThrow(originWidth > 0, ErrorCode.E_FAIL);
            Debug.AssertThrow(originHeight > 0, ErrorCode.E_FAIL);
            Debug.AssertThrow(targetWidth > 0, ErrorCode.E_FAIL);
            Debug.AssertThrow(targetHeight > 0, ErrorCode.E_FAIL);

            this.originWidth = originWidth;
            this.originHeight = originHeight;
            this.targetWidth = targetWidth;
            this.targetHeight = targetHeight;
        }

        public int X(double x)
        {
            // Math.Round rounds halves to even, e.g. origin 800, target 400 and x 101 give 50.5,
            // which rounds to 50.
            return (int)Math.Round(this.targetWidth * x / this.originWidth);
        }

        public int Y(double y)
        {
            return (int)Math.Round(this.targetHeight * y / this.originHeight);
        }

        public int Width(double width)
        {
            return (int)Math.Round(this.targetWidth * width / this.originWidth);
        }

        public int Height(double height)
        {
            return (int)Math.Round(this.targetHeight * height / this.originHeight);
        }
    }
}
