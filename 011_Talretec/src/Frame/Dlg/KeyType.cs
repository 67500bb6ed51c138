namespace Talretec.Frame.Dlg
{
    /// <summary>
    /// Kind of skin resource a SkinSet writes: a SolidColorBrush or a bare Color.
    /// </summary>
    public enum KeyType
    {
        brush,
        color
    }
}
