/*
 * Creates the theme font dialog's converter from a fixed item table rather than custom conversion
 * code. Seven pairs link dialog items 0 to 6 with engine items 28672 to 28678. Every pair is
 * copied in both directions, so the dialog reads and writes the same values.
 */
using TalretecParameterSetModule;
using HslAppModule;
using Talretec.Office.Dlg;
using Hsl.Define;

namespace Hsl.Actor.Format
{
    class CreateThemeFontDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Dialog item n pairs with engine item 28672 + n, e.g. dialog item 3 with engine item
            // 28675. Adding a field needs another Add call with the next pair.
            ParameterSetConverter converter = new ParameterSetConverter(0, this.SetId);
            converter.Add(
                0, 1,
                28672, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                1, 1,
                28673, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                2, 1,
                28674, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                3, 1,
                28675, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                4, 1,
                28676, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                5, 1,
                28677, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            converter.Add(
                6, 1,
                28678, 1, false,
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.DlgToEngine |
                Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.EngineToDlg);
            return converter;
        }
    }
}
