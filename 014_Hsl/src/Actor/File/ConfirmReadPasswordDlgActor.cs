/*
 * Prepares this actor's dialog set. OnUpdateDlgSet writes fixed unsigned flags and the localized
 * "IDS_HShow" string into it, and the converter pairs item 0 with engine item 16384 in both
 * directions.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    internal class ConfirmReadPasswordDlgActor : HslDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            dlgSet.SetUInt(2, 9, 0);

            // Item 3 is 0 here, while ConfirmWritePasswordDlgActor sets it to 1.
            dlgSet.SetUInt(3, 9, 0);

            dlgSet.SetString(4, HslApp.StringManager.GetString("IDS_HShow"));

            dlgSet.SetUInt(7, 9, 1);
        }

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 1, 16384, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            return converter;
        }
    }
}
