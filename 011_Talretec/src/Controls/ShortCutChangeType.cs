namespace Talretec.Controls
{
    /// <summary>
    /// Change a user shortcut entry records against the default map.
    /// </summary>
    public enum ShortCutChangeType
    {
        Add,
        Modify,
        Remove
    }
}
