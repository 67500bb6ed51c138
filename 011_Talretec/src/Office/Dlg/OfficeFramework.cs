namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Framework of the office programs. Each program derives its own to resolve its resources and
    /// route external commands. The engine proxies are handed it as their framework site and the
    /// engine's file dialogs as their string site.
    /// </summary>
    public class OfficeFramework : Talretec.Controls.Framework, TalretecOfficeModule.IOfficeFrameworkSiteCli, TalretecBaseModule.IStringSiteCli
    {
        public OfficeFramework()
            : base()
        {
        }
    }
}
