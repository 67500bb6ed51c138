using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using HslAppModule;
using TalretecOfficeModule;
using Talretec.Foundation.Interface;

namespace Hsl.Updater.Frame
{
    //====================================================================
    // IDC_M_TalretecSpaceDocShareDlg
    internal class TalretecSpaceDocShareDlgUpdater : HslUpdater
    {
    }
}
