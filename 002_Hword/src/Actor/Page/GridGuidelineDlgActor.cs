/*
 * Builds the converter for the grid and guideline dialog; the actor adds no hooks of its own, so
 * all of its mapping lies in these seventeen entries, each pairing a dialog id from 0 to 16 with
 * an engine id from 512 up.
 */
using Hword.Dlg;
using Talretec.Office.Dlg;
using HwordDefine;

namespace Hword.Actor.Page
{
    class GridGuidelineDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            // Each entry repeats its second argument as its fourth, as in the other converters in
            // this document.
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 6, 512,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 6, 513,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 6, 514,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 6, 515,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(4, 6, 516,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(5, 8, 517,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(6, 8, 518,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(7, 6, 519,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(8, 8, 520,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(9, 8, 521,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(10, 6, 522,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(11, 6, 523,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(12, 8, 524,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(13, 8, 525,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(14, 6, 526,
                6, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            // Dialog 15 goes to engine 529 and dialog 16 to 528, the only place in this table
            // where the engine ids do not rise with the dialog ids, and no entry uses 527; keep
            // this pairing when editing.
            converter.Add(15, 8, 529,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(16, 8, 528,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }
    }
}
