namespace Talretec.Controls.Native
{
    /// <summary>
    /// Size a dialog had after its first measure pass, kept to tell a user resize from the
    /// layout's own size when the size is saved.
    /// </summary>
    public struct FirstMeasureInfo
    {
        public double Width;
        public double Height;
        public double MinWidth;
        public double MinHeight;
    }
}
