/*
 * Maps the line-number options dialog to engine items 512 to 515 and shifts one value by one
 * between the two sides: dialog item 0, paired with engine 513, holds the engine value plus one.
 */
using Hword.Dlg;
using Talretec.Office.Dlg;
using TalretecParameterSetModule;
using HwordDefine;

namespace Hword.Actor.Page
{
    class LineNumberOptionDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 4, 
                513, 4, 
                    false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 4, 514, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 512, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(3, 4, 515, 
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            int id = 0;
            if (dlgSet.ItemExist(id))
            {
                // For example engine value 0 shows up here as 1.
                dlgSet.SetInt(id, 4, dlgSet.GetInt(id) + 1);
            }
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            int id = 513;
            // Reverses the +1 from OnUpdateDlgSet, so dialog value 1 goes back to engine value 0;
            // unlike that hook, this one does not check ItemExist first.
            engineSet.SetInt(id, 4, engineSet.GetInt(id) - 1);
        }
    }
}
