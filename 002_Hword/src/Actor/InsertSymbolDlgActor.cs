/*
 * Backs the symbol dialog with a two-way mapping between dialog items and engine items. Dialog
 * item 0 maps to engine item 0x200 and dialog item 2 to 0x201, so both values are copied into the
 * dialog on open and back to the engine on confirm.
 */
using Talretec.Office.Dlg;

namespace Hword.Actor
{
    using HwpDlg = global::Hword.Dlg;



    internal class InsertSymbolDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 1, 0x200, 1, false, ParameterSetConverter.ConvertDir.Both);
            converter.Add(2, 1, 0x201, 1, false, ParameterSetConverter.ConvertDir.Both);

            return converter;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            string font = engineSet.GetString(0x200);
        }
    }
}
