/*
 * Selects file-type index 1 when the network file dialog opens. Every filter is passed through
 * HwordUtil.RemoveHwpFilter before being added to the base dialog.
 */
using Talretec.Controls;
using Talretec.Office.Dlg;
using TalretecOfficeModule;
using HwordAppModule;

namespace Hword.Dlg
{
    public class HwordNetworkFileDlg : NetworkFileDlg
    {
        public HwordNetworkFileDlg(Engine engine, NetworkFileDlgType type,CloudServiceType serviceType) : base(engine, type, serviceType)
        {
            // Set in the constructor so OnInit can select it after the base has filled the
            // file-type combo.
            defaultFileTypeIndex = 1;
        }

        public override void OnInit()
        {
            base.OnInit();
            SetFileTypeComboSelectedIndex(defaultFileTypeIndex);
        }

        public override void AddFilter(string filter)
        {
            string removefilter = HwordUtil.RemoveHwpFilter(filter);
            base.AddFilter(removefilter);
        }
    }
}
