/*
 * Opens the add-on manager dialog modally on the control engine. It reports success once the
 * dialog closes, whatever the user did in it.
 */
using Hsl.Dlg;


using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using TalretecParameterSetModule;

namespace Hsl.Actor.Tool
{
	class AddonManagerDlgActor : HslActor
	{
        protected override bool OnExecute(TalretecParameterSet set)
        {
            Talretec.Office.Dlg.AddonManagerDlg dlg = new Talretec.Office.Dlg.AddonManagerDlg(HslApp.ControlEngine);
            dlg.ShowDialog();
            return true;
        }
	}
}
