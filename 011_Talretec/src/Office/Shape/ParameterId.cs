namespace Talretec.Office.Shape
{
    /// <summary>
    /// Item ids of the shape property sets the engine hands the updaters: the transformation set
    /// carries the picture's original size, the brush set its data set, which carries the colour and its transparency.
    /// </summary>
    public static class ParameterId
    {
        public const int OriginalImageWidth = 0x5001;
        public const int OriginalImageHeight = 0x5002;
        public const int BrushData = 0x5003;
        public const int ColorInfo = 0x5004;

        /// <summary>
        /// The transparency of a colour or brush set, a float from 0 (opaque) to 1.
        /// </summary>
        public const int Alpha = 0x5005;
    }
}
