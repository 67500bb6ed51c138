/*
 * Maps the column-settings dialog's parameter set to the engine's and back, shifting one item by a
 * fixed offset on the way. Ten converter entries pair dialog ids with engine ids 512 to 521; the
 * two update hooks then adjust the pair dialog 0 / engine 512, and OnInit hooks only the dialog's
 * ToEngineSet event to the converter.
 */
using TalretecParameterSetModule;
using Hword.Dlg;
using Talretec.Office.Dlg;
using HwordDefine;

namespace Hword.Actor.Page
{
    class ColumnConfigDlgActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            ParameterSetConverter converter = new ParameterSetConverter(0, SetId);
            converter.Add(0, 4, 512,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(2, 4, 513,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(12, 4, 514,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(14, 32769, 515,
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(1, 4, 516,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(15, 32769, 517,
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(16, 32769, 518,
                32769, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(17, 4, 519,
                4, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(10, 9, 520,
                9, false, ParameterSetConverter.ConvertDir.ToEngineSet);
            converter.Add(13, 8, 521,
                8, false, ParameterSetConverter.ConvertDir.ToEngineSet);

            return converter;
        }

        protected override void OnUpdateDlgSet(TalretecParameterSet dlgSet)
        {
            // The engine stores this value 522 higher than the dialog does; for example engine
            // value 524 becomes dialog value 2. A missing item is left alone.
            int itemId = 0;
            if (dlgSet.ItemExist(itemId))
            {
                int applyType = dlgSet.GetInt(itemId);
                dlgSet.SetInt(itemId, 4, applyType - 522);
            }
        }

        protected override void OnUpdateEngineSet(TalretecParameterSet engineSet)
        {
            // Inverse of OnUpdateDlgSet: dialog value 2 becomes engine value 524, so a value
            // passed through both hooks ends where it started.
            int itemId = 512;
            if (engineSet.ItemExist(itemId))
            {
                int applyType = engineSet.GetInt(itemId);
                engineSet.SetInt(itemId, 4, applyType + 522);
            }
        }

        protected override bool OnInit(HwordCommand command)
        {
            bool b = base.OnInit(command);

            ((ColumnConfigDlg)Dlg).ToEngineSet += ToEngineSet;

            return b;
        }

        /// <summary>
        /// Returns null when no converter has been created, otherwise the converter's engine set
        /// built from the dialog's values.
        /// </summary>
        private TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
        {
            if (ParameterSetConverter != null)
                return ParameterSetConverter.ToEngineSet(dlgSet);
            return null;
        }
    }
}
