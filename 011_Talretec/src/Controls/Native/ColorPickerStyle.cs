namespace Talretec.Controls.Native
{
    /// <summary>
    /// Page a colour picker shows.
    /// </summary>
    public enum ColorPickerStyle
    {
        DefaultPalette,
        StandardPalette,
        Spectrum
    }
}
