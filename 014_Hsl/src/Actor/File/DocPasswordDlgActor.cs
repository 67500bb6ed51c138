/*
 * Prepares a dialog whose converter pairs dialog items 0–3 with engine string items in both
 * directions. OnUpdateDlgSet derives flag item 4 from items 0 and 1 and puts the localized
 * "IDS_HShow" string in item 5.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hsl.Actor.File
{
    //문서 암호
    internal class DocPasswordDlgActor : HslDlgActor
    {
        protected override void OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)
        {
            // Item 4 becomes 1 only when items 0 and 1 both hold non-empty strings; for example,
            // "x" and "" give 0.
            if (!string.IsNullOrEmpty(dlgSet.GetString(0)) && !string.IsNullOrEmpty(dlgSet.GetString(1)))
            {
                dlgSet.SetUInt(4, 9, 1);
            }
            else
            {
                dlgSet.SetUInt(4, 9, 0);
            }

            dlgSet.SetString(5, HslApp.StringManager.GetString("IDS_HShow"));
        } // OnUpdateDlgSet(TalretecParameterSetModule.TalretecParameterSet dlgSet)

        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);

            converter.Add(0, 1, 16384, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            converter.Add(1, 1, 16386, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            // Engine ids are not in dialog order: 0→16384, 1→16386, 2→16385, 3→16387.
            converter.Add(2, 1, 16385, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            converter.Add(3, 1, 16387, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.BiDirection);

            return converter;
        } // OnCreateParameterSetConverter()
    } // class DocPasswordDlgActor
} // namespace Hsl.Actor.File
