namespace Talretec.Controls.Native
{
    /// <summary>
    /// Size a dialog had after its first measure pass.
    /// </summary>
    public sealed class FirstMeasureInfo
    {
    }
}
