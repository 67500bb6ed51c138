/*
 * Links dialog items 0 and 2 to engine items 28672 and 28674 in both directions, with dialog set
 * id 0 and the actor's SetId as engine set id.
 */
using Talretec.Office.Dlg;

namespace Hsl.Actor.Insert
{
    class InsertSymbolDlgActor : HslDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter parameterSetConverter = new ParameterSetConverter(0, base.SetId);
            // Each Add call pairs one dialog item with one engine item; the remaining arguments
            // are passed as given.
            parameterSetConverter.Add(0, 1, 28672, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
            parameterSetConverter.Add(2, 1, 28674, 1, false, Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToDlg | Talretec.Office.Dlg.ParameterSetConverter.ConvertDir.ToEngine);
            return parameterSetConverter;
        }

        protected override void OnUpdateEngineSet(TalretecParameterSetModule.TalretecParameterSet engineSet)
        {
            var symbolText = engineSet.GetString(28672);
        }
    }
}
