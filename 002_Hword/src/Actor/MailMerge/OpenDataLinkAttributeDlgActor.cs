/*
 * Maps the data link attribute dialog's single item 0 to set item 512, type code 1, in both
 * directions. OnInit lets the HwordDlgActor base initialize first, then casts Dlg to
 * DataLinkAttributeDlg and subscribes to its onTestConnection event.
 */
using Talretec.Office.Dlg;
using Hword.Dlg;
using TalretecOfficeModule;
using System.Windows;
using System.Windows.Controls;

namespace Hword.Actor.MailMerge
{
    class OpenDataLinkAttributeDlgActor : HwordDlgActor
    {
        private DataLinkAttributeDlg dataLinkAttributeDlg;

        protected override bool OnInit(HwordCommand command)
        {
            bool bResult = base.OnInit(command);

            // A Dlg of any other type makes this cast throw InvalidCastException.
            dataLinkAttributeDlg = (DataLinkAttributeDlg)Dlg;

            dataLinkAttributeDlg.onTestConnection    += new System.Windows.RoutedEventHandler(dataLinkAttributeDlg_onTestConnection);

            return bResult;
        }

        void dataLinkAttributeDlg_onTestConnection(object sender, RoutedEventArgs e)
        {
        
        }

        protected override Talretec.Office.Dlg.IParameterSetConverter OnCreateParameterSetConverter()
        {
            Talretec.Office.Dlg.ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 1,
                512, 1,
                false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.Both);

            return converter;
        }
    }
}
