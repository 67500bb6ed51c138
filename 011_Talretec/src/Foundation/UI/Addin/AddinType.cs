namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// Kind of add-in named by the manifest's Type element: a page served from the web, a web page
    /// installed in the add-in folder, or a .NET assembly.
    /// </summary>
    public enum AddinType
    {
        Web,
        WebInstall,
        Dll
    }

    /// <summary>
    /// Access to the document that the manifest's Permissions element asks for.
    /// </summary>
    public enum PermissionType
    {
        Read,
        ReadWrite,
        Write
    }
}
