/*
 * Runs the table-to-text dialog through a custom converter between the dialog's parameter set (id
 * 0) and the engine set given by SetId. ToDlgSet ignores the engine values and fills fixed
 * starting values. ToEngineSet turns the dialog's choice into a separator string in engine item
 * 512 and a second value in 513.
 */
using Talretec.Office.Dlg;
using TalretecParameterSetModule;

namespace Hword.Actor.Table
{
    class ConvertTableToTextActor : HwordDlgActor
    {
        protected override IParameterSetConverter OnCreateParameterSetConverter()
        {
            return new ConvertTableToTextDlgParameterSetConvert(0, SetId);
        }

        class ConvertTableToTextDlgParameterSetConvert : IParameterSetConverter
        {
            /// <summary>
            /// Ids used to create new sets in each direction; neither method changes them.
            /// </summary>
            int dlgSetId;
            int engineSetId;
            public ConvertTableToTextDlgParameterSetConvert(int dlgSetId, int engineSetId)
            {
                this.dlgSetId = dlgSetId;
                this.engineSetId = engineSetId;
            }
            /// <summary>
            /// The dialog opens with the same values every time: item 0 is 1, item 1 is "-", and
            /// item 2 is 1. The engineSet argument is not read.
            /// </summary>
            public TalretecParameterSet ToDlgSet(TalretecParameterSet engineSet)
            {
                TalretecParameterSet dlgSet = new TalretecParameterSet(dlgSetId);
                dlgSet.SetInt(0, 5, 1);
                dlgSet.SetString(1, "-");
                dlgSet.SetInt(2, 4, 1);
                return dlgSet;
            }
            public TalretecParameterSet ToEngineSet(TalretecParameterSet dlgSet)
            {
                TalretecParameterSet engineSet = new TalretecParameterSet(engineSetId);

                // Choices 0, 1 and 2 pick newline, tab and comma. Any other choice sends the text
                // in dialog item 1; for example, choice 3 with "-" sends "-".
                int nType = dlgSet.GetInt(0);
                if (nType == 0)
                {
                    engineSet.SetString(512, "\n");
                }
                else if (nType == 1)
                {
                    engineSet.SetString(512, "\t");
                }
                else if (nType == 2)
                {
                    engineSet.SetString(512, ",");
                }
                else
                {
                    string strValue = dlgSet.GetString(1);
                    engineSet.SetString(512, strValue);
                }

                // Item 2 is passed on only for choice 0; every other choice sends 0 in 513.
                int nValue = dlgSet.GetInt(2);
                if (nType != 0)
                {
                    nValue = 0;
                }
                engineSet.SetUInt(513, 9, (uint)nValue);
                return engineSet;
            }
        }
    }
}
