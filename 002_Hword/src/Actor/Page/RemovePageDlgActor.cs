/*
 * Opens the remove-page dialog with the document's total page count from the Marker and passes
 * three items across under the same ids 0, 1 and 2, unlike the other actors in this document,
 * whose engine ids start at 512.
 */
using Hword.Dlg;
using HwordDefine;
using Talretec.Office.Dlg;

namespace Hword.Actor.Page
{
    class RemovePageDlgActor : HwordDlgActor
    {

        protected override bool OnInit(HwordCommand command)
        {
            bool b = base.OnInit(command);

            // Dlg is cast only after base.OnInit has run, and the cast requires it to be a
            // RemovePageDlg.
            RemovePageDlg dlg = (RemovePageDlg)Dlg;
            dlg.TotalPageNumber = HwordApp.Marker.GetTotalPage();

            return b;
        }


        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 4, 0, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 4, 1, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 2, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }
    }
}
