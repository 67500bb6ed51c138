using Talretec.Office.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The office control engine as the programs create it, with the office framework that
    /// shows the common dialogs.
    /// </summary>
    public class OfficeDlgControlEngine : OfficeControlEngine
    {
        public OfficeDlgControlEngine(OfficeFramework framework, bool isCreateFramework, bool isCreateRecentManager,
            bool isCreateContextMenuManager, bool isCreateCompatManager, bool isActiveXMode)
            : base(framework, isCreateFramework, isCreateRecentManager, isCreateContextMenuManager, isCreateCompatManager, isActiveXMode)
        {
        }
    }
}
