/*
 * Fills the dialog set like ConfirmReadPasswordDlgActor, but sets item 3 to 1 and adds item 5 set
 * to 1. Its converter pairs two items both ways: 1 with 16384, and 6 with 16386.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    internal class ConfirmWritePasswordDlgActor : HslDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(2, 9, 0);

            dlgSet.SetUInt(3, 9, 1);

            dlgSet.SetString(4, HslApp.StringManager.GetString("IDS_HShow"));

            dlgSet.SetUInt(5, 9, 1);

            dlgSet.SetUInt(7, 9, 1);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            converter.Add(1, 1, 16384, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // This pair uses 6 where the item-1 pair uses 1.
            converter.Add(6, 6, 16386, 6, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            return converter;
        }
    }
}
