namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Folder a skin file was found in.
    /// </summary>
    public enum DirType
    {
        None,
        ExeDir,
        AppDataDir
    }
}
