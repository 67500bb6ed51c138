namespace Talretec.Controls
{
    /// <summary>
    /// Launcher entry an app data item stands for.
    /// </summary>
    public enum AppTag
    {
        None,
        AllApps,
        Hwp,
        Hword,
        HShow,
        HCell,
        Hpdf,
        DramezaSpace,
        TalretecTT,
        MalangMalangPlatfom,
        HConfig
    }
}
