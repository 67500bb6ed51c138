namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Image path map an image name is looked up in.
    /// </summary>
    public enum ImageCategory
    {
        Default,
        Help,
        Skin
    }
}
